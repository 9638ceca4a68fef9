/*
 * Stages an opening scene. On enable, the 老猴子 object is hidden and the saved state of the third
 * dialog decides whether the scene can still run. On the first layer-3 entry, 老猴子 appears with
 * smoke and the second dialog runs. When it closes, 老猴子 vanishes with smoke again and the third
 * dialog runs.
 */
using UnityEngine;
using BELTELIO;
using UnityEngine.SceneManagement;

public class C_对话_第六章开篇 : MonoBehaviour
{
    public Enum_对话 _Enum_对话类型_1;
    public Enum_对话 _Enum_对话类型_2;
    public Enum_对话 _Enum_对话类型_3;

    public GameObject _GO_烟雾爆炸特效;
    public GameObject _GO_老猴子;

    [HideInInspector]
    public bool _已触发对话;

    private void OnEnable()
    {
        // Only the third dialog's saved state blocks a replay. Closing the game after the second
        // dialog lets the scene run again.
        _已触发对话 = MyDataManager.Instance.F_判断对话((int)_Enum_对话类型_3);
        // The object is hidden on each enable, whether or not the scene has already run.
        _GO_老猴子.gameObject.SetActive(false);

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (_已触发对话)
        {
            return;
        }
        if (collision.gameObject.layer == 3)
        {
            F_触发对话();
        }
    }
    public void F_触发对话()
    {
        if (_已触发对话)
        {
            return;
        }
        _已触发对话 = true;
        // 老猴子显现
        _GO_老猴子.SetActive(true);
        // The smoke spawns one unit above 老猴子.
        Instantiate(_GO_烟雾爆炸特效, _GO_老猴子.transform.position + new Vector3(0, 1), Quaternion.identity);
        UIManager.Instance.F_触发对话(_Enum_对话类型_2, () =>
        {
            //变为乞丐
            _GO_老猴子.SetActive(false);
            // The position is read after deactivation. The transform still holds its place, so
            // both puffs appear at the same spot.
            Instantiate(_GO_烟雾爆炸特效, _GO_老猴子.transform.position + new Vector3(0, 1), Quaternion.identity);
            UIManager.Instance.F_触发对话(_Enum_对话类型_3, null);
        });

    }




}
