using UnityEngine;
using UnityEngine.UI;

public class PanelCreateFile : MonoBehaviour
{
    [SerializeField]
    private InputField inputName;
    [SerializeField]
    private Button btnConfirm;    

    // Start is called before the first frame update
    void Start()
    {
        btnConfirm.onClick.AddListener(OnClickConfirm);
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. Any non-empty name, whitespace included, enables confirm.
        btnConfirm.interactable = (!string.IsNullOrEmpty(inputName.text));
    }

    private void OnClickConfirm()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        // The name is passed exactly as typed.
        Singleton<PlayerFileManager>.Instance.CreateFileWithName(inputName.text, string.Empty);

        Destroy(gameObject);
    }
}
