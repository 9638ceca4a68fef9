/*
 * Keeps the closed gold-country door shown, at full alpha, unless the saved _猪员外_阶段 equals 4, in
 * which case it is hidden at alpha 0. F_开门 fades the closed door out over 0.5 s and then
 * deactivates it.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

/// <summary>
/// 黄金之国大门的开关
/// </summary>
public class C_黄金之国_门 : MonoBehaviour
{
    public GameObject _GO_门关闭;
  
    void OnEnable()
    {
        if (MyDataManager.Instance._Data_SL._猪员外_阶段 != 4)
        {
	        _GO_门关闭.GetComponent<SpriteRenderer>().SetAlpha(1);
	        
	        _GO_门关闭.SetActive(true);    
        }
        else
        {
	        _GO_门关闭.GetComponent<SpriteRenderer>().SetAlpha(0);
	        _GO_门关闭.SetActive(false);
        }

    }

    public void F_开门()
    {
	    _GO_门关闭.GetComponent<SpriteRenderer>().DOFade(0, .5f).OnComplete(delegate()
	    {
            _GO_门关闭.SetActive(false);
	    });
    }
}
