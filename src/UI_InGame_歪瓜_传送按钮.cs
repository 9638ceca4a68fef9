/*
 * Teleport entry that shows a map name and, on click, asks UIManager to switch to that map ID's
 * scene.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_歪瓜_传送按钮 : MonoBehaviour {

    public Button _Btn;
    public Text _Text;
    /// <summary>
    /// Each call adds another click listener.
    /// </summary>
    public void F_Init(int id, string text) {
        gameObject.SetActive(true);
        _Text.text = text;
        _Btn.onClick.AddListener(() => { UIManager.Instance.F_通过传送区域切换场景(id, 0); });
    }
}
