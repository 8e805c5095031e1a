/*
 * Runs a marquee while the pointer is over this object: the first child's anchored x moves left at
 * MoveSpeed pixels per second from 81. Once x reaches 10 or less, it jumps back to 81. Pointer
 * exit stops the motion and restores 81.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TextMove : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{

    public bool Beging;
    RectTransform _textrect;
    Vector2 Pos0;

    public float MoveSpeed = 10;
    private float _moveSpeed = 1;

    void Start()
    {
        _textrect = transform.GetChild(0).gameObject.GetComponent<RectTransform>();
        Pos0 = new Vector2(81, 0);
    }
    void Update()
    {
        if (Beging)
        {
            ScrollValue();
        }
    }
    private void ScrollValue()
    {
        // At MoveSpeed 10, moving from 81 to 10 takes about 7.1 seconds before the jump back.
        if (_textrect.anchoredPosition.x > 10)
        {
            _textrect.anchoredPosition -= new Vector2(Time.deltaTime * MoveSpeed, 0);
        }
        else
        {
            _textrect.anchoredPosition = Pos0;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Beging = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Beging = false;
        _textrect.anchoredPosition = Pos0;
    }
}
