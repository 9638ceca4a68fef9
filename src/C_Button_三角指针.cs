/*
 * Makes a UI button show its pointer marker while it is the EventSystem's selected object.
 * Hovering selects the button, so mouse hover and keyboard or gamepad navigation drive the same
 * highlight.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class C_Button_三角指针 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler {
    public GameObject _GO_三角指针;
    void Start() {
        _GO_三角指针.SetActive(false);
    }

    //鼠标进入该物体时触发
    public void OnPointerEnter(PointerEventData eventData) {
        //让这个Button成为UnityEventSystem.current 当前被选中的对象
        // (鼠标箭头移上去就能被选中)
        EventSystem.current.SetSelectedGameObject(gameObject);
    }

    //鼠标离开后 不产生影响

    public void OnPointerExit(PointerEventData eventData) {
    }

    public void OnSelect(BaseEventData eventData) {
        _GO_三角指针.SetActive(true);
    }

    /// <summary>
    /// Pointer exit does nothing, so the marker stays lit until another object takes the selection.
    /// </summary>
    public void OnDeselect(BaseEventData eventData) {
        _GO_三角指针.SetActive(false);
    }
}
