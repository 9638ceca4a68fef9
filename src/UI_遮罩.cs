/*
 * Adds no members of its own. The UI states drive its CanvasGroup to cover the screen during map
 * switches and hide it on the main menu.
 */
using BELTELIO;
using UnityEngine;
public class UI_遮罩 : UIBase
{
}
