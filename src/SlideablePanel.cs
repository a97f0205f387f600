/*
 * A one-axis draggable panel like Slideable, plus sizing and positioning helpers for a
 * GridLayoutGroup on the same object. Callers resize it for an item count with
 * UpdateHorizontalSize or UpdateVerticalSize, never below the size it had at the end of its first
 * frame. They can then call ResetPosition or JumpToIndex, and drags are clamped inside the parent
 * as in Slideable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlideablePanel : MonoBehaviour,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum Axis
    {
        Horizontal,
        Vertical
    }
    [SerializeField]
    private Axis axis;
    private GridLayoutGroup GridLayout;
    private Vector2 OriginSize = new Vector2();
    private Vector3 oldPosition = new Vector3();

    void Awake()
    {
        GridLayout = GetComponent<GridLayoutGroup>();
        StartCoroutine(InitSize());
    }
    private IEnumerator InitSize()
    {
        // OriginSize is zero until this runs, so size helpers called earlier have no minimum and
        // set the fixed side to 0.
        yield return new WaitForEndOfFrame();
        OriginSize = GetComponent<RectTransform>().rect.size;
    }

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData, true);
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
    }

    private void SetDraggedPosition(PointerEventData eventData, bool initial = false)
    {
        RectTransform rt = GetComponent<RectTransform>();

        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            if (!initial)
            {
                // The begin call only records the start point; moves are deltas from the previous
                // pointer point.
                MoveOn(globalMousePos);
            }
            oldPosition = globalMousePos;
        }
    }

    private void MoveOn(Vector3 globalMousePos)
    {
        Vector3 dis = globalMousePos - oldPosition;
        RectTransform rt = GetComponent<RectTransform>();
        // Horizontal moves only in y, and Vertical only in x.
        if (axis == Axis.Horizontal)
        {
            rt.position += new Vector3(0, dis.y);
        }
        else if (axis == Axis.Vertical)
        {
            rt.position += new Vector3(dis.x, 0);
        }
        CheckEdge();
    }

    private void CheckEdge()
    {
        RectTransform rt = GetComponent<RectTransform>();
        RectTransform rtParent = transform.parent.GetComponent<RectTransform>();
        Vector2 anchoredPos = rt.anchoredPosition;
        if (axis == Axis.Horizontal)
        {
            // Clamps y to the range from 0 to the height overflow over the parent, if any.
            float bottomEdge = rt.rect.height - rtParent.rect.height;
            bottomEdge = bottomEdge > 0 ? bottomEdge : 0;
            if (anchoredPos.y < 0)
            {
                anchoredPos.y = 0;
            }
            else if (anchoredPos.y > bottomEdge)
            {
                anchoredPos.y = bottomEdge;
            }
        }
        else if (axis == Axis.Vertical)
        {
            // Clamps x to the range from minus the width overflow, if any, to 0.
            float rightEdge = rt.rect.width - rtParent.rect.width;
            rightEdge = rightEdge > 0 ? rightEdge : 0;
            if (anchoredPos.x > 0)
            {
                anchoredPos.x = 0;
            }
            else if (anchoredPos.x < -rightEdge)
            {
                anchoredPos.x = -rightEdge;
            }
        }
        rt.anchoredPosition = anchoredPos;
    }

    #region UpdateSize
    /// <summary>
    /// 垂直Vertical 容器
    /// </summary>
    public void UpdateHorizontalSize(int count, bool withSpacing = true)
    {
        // E.g. 5 cells of height 100 with spacing 10 give 4 × 10 + 500 = 540, and adding 2 ×
        // padding.top (20) gives 580. Only the top padding is counted, doubled.
        float height = GridLayout.spacing.y * (count-1) + GridLayout.cellSize.y * count;
        if(withSpacing)
        {
            height += GridLayout.padding.top*2;
        }
        // The height never shrinks below the original height, and the width is reset to the
        // original width.
        height = height > OriginSize.y ? height : OriginSize.y;
        RectTransform rt = GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(OriginSize.x, height);
    }
    /// <summary>
    /// 水平 Horizontal容器
    /// </summary>
    public void UpdateVerticalSize(int count)
    {
        // Uses the same count formula along x, without padding; e.g. 3 cells of 200 with spacing
        // 20 give 640.
        float width = GridLayout.spacing.x * (count - 1) + GridLayout.cellSize.x * count;
        width = width > OriginSize.x ? width : OriginSize.x;
        RectTransform rt = GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(width, OriginSize.y);
    }

    /// <summary>
    /// 归位
    /// </summary>
    public void ResetPosition()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// 跳转到指定元素，使其可见
    /// </summary>
    public void JumpToIndex(int index, bool dual = false)
    {
        RectTransform rt = GetComponent<RectTransform>();
        // With dual, two items share a row, so index 5 is row 2.
        int row = dual ? index / 2 : index;
        // E.g. row 3 with cell 100 and spacing 10 gives 20 + 300 = 320. The result is clamped
        // between 0 and how much taller the panel is than its original height, and x is reset to
        // 0.
        float height = GridLayout.spacing.y * (row - 1) + GridLayout.cellSize.y * row;
        float bottomEdge = rt.rect.height - OriginSize.y;
        height = height < bottomEdge ? height : bottomEdge;
        height = height > 0 ? height : 0;
        rt.anchoredPosition = new Vector2(0, height);
    }
    #endregion
}
