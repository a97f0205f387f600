/*
 * Builds the training dialog for one staff member. InitWithStuffID clones the hidden LessonProty
 * button once per lesson in TrainningManager.trainDict, labels each clone and binds it to that
 * lesson's id. A click stores a new TrainningInfo in PlayerData, starting at time 0, and opens the
 * progress screen with TrainningManager.TrainTime as its total.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Training: the lessons for one staff member; a lesson's button starts it on the progress screen.
/// </summary>
public class DialogTranning : MonoBehaviour
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Button LessonProty;

    private int StuffID;

    public void InitWithStuffID(int stuffID)
    {
        StuffID = stuffID;
        txtTitle.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "员工培训" : "Trainning";
        foreach (var pair in Singleton<TrainningManager>.Instance.trainDict)
        {
            // Copied into a local so each click handler keeps its own lesson id.
            int id = pair.Key;
            Button item = Instantiate(LessonProty, LessonProty.transform.parent);
            item.gameObject.SetActive(true);
            item.name = "Lesson" + id;
            item.transform.Find("txtName").GetComponent<Text>().text = pair.Value.Name;
            item.onClick.AddListener(delegate ()
            {
                OnClickLesson(id);
            });
        }
    }

    private void OnClickLesson(int trainID)
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Singleton<PlayerData>.Instance.CurTrainningInfo = new PlayerData.TrainningInfo()
        {
            trainID = trainID,
            stuffID = StuffID,
            trainTime = 0
        };
        Singleton<DialogManager>.Instance.ShowProcessing(ProcessingType.Trainning, 0, TrainningManager.TrainTime);
    }
}
