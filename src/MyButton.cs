/*
 * Relays pointer press and release on this object to the _Down and _Up events; both start as empty
 * handlers, so raising them needs no null check.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class MyButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //自己创建Button类继承IPointerDownHandler/IPointerUpHandler，给物体挂载组件
    public event Action _Down = () => { };
    public event Action _Up = () => { };
    public void OnPointerDown(PointerEventData eventData) => _Down();
    public void OnPointerUp(PointerEventData eventData) => _Up();
}
