/*
 * Persists across scene loads and shows "v" followed by Application.version in its child Text.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_版本号 : UIBase
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        var text = GetComponentInChildren<Text>();
        text.text = "v" + Application.version;
    }
}
