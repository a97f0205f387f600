/*
 * Lets a UI rect be dragged along one axis and keeps it inside its parent's bounds. A drag start
 * records the pointer's world point on the rect's plane; each drag event moves the rect by the
 * change since that point, then clamps its anchoredPosition. With Horizontal only the y change is
 * applied, and with Vertical only the x change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Slideable : MonoBehaviour,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum Axis
    {
        Horizontal,
        Vertical
    }
    [SerializeField]
    private Axis axis;
    private Vector2 OriginSize = new Vector2();
    private Vector3 oldPosition = new Vector3();

    void Awake()
    {
        StartCoroutine(InitSize());
    }
    /// <summary>
    /// Waits for the end of the frame so the rect size is read after layout.
    /// </summary>
    private IEnumerator InitSize()
    {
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
        // If the screen point misses the rect's plane, the event is ignored and the last point is
        // kept.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            if (!initial)
            {
                // The begin call only records a start point, so the first move is measured from
                // where the press began.
                MoveOn(globalMousePos);
            }
            oldPosition = globalMousePos;
        }
    }

    private void MoveOn(Vector3 globalMousePos)
    {
        // E.g. a pointer moving from y 100 to 130 with Horizontal moves the rect up 30 world units
        // before clamping.
        Vector3 dis = globalMousePos - oldPosition;
        RectTransform rt = GetComponent<RectTransform>();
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
        // Needs a parent RectTransform; the clamp works on anchoredPosition, after the world-space
        // move.
        RectTransform rtParent = transform.parent.GetComponent<RectTransform>();
        Vector2 anchoredPos = rt.anchoredPosition;
        if (axis == Axis.Horizontal)
        {
            // Allowed y runs from 0 up to how much taller this rect is than its parent. A child
            // that is shorter stays at 0.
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
            // Allowed x runs from 0 down to minus the width overflow. For example, with a width of
            // 1500 and a parent width of 1000, x is kept between -500 and 0. A narrower child
            // stays at 0.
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
}
