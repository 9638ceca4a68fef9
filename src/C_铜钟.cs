/*
 * A bell that reacts to any attack by calling GameManager.F_敲钟, shaking its model and playing the
 * bell sound. _铜钟ID is passed minus one, so bell 1 sends 0.
 */
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class C_铜钟 : MonoBehaviour, IBeAttack
{
    public int _铜钟ID;
	public Transform _Tsf_Model;
    /// <summary>
    /// These IBeAttack setters store nothing; the getters return a fixed 阵营 2, zero position and
    /// knockback 1.
    /// </summary>
    public int _阵营 { get { return 2; } set => Debug.LogError("??????"); }
    public Vector2 _BeAttack_Pos { get => Vector2.zero; set => Debug.LogError("??????"); }
    public float _BeAttack_击退力度 { get => 1; set => Debug.LogError("??????"); }
    private Vector3 _StartPos_Model;
    private Tween _Tween_震动;
    void Start()
    {
        _StartPos_Model = _Tsf_Model.position;
    }
    public void BeAttack(AttackInfo attackInfo)
    {
        Debug.LogWarning(string.Format("本次攻击造成伤害>>{0}", attackInfo.atk_生命));

        GameManager.Instance.F_敲钟(_铜钟ID-1);
        //震动一下
        F_震动();
		AudioManager.Instance.F_Play_SFX_玩家_敲钟();
	}

    private void F_震动()
    {
        if (_Tween_震动 != null)
            _Tween_震动.Kill(false);
        Debug.LogError("震动");
        // Kills any running shake without completing it, then snaps the model back to the position
        // saved in Start, so repeated hits do not drift the bell.
        _Tsf_Model.position = _StartPos_Model;
        _Tween_震动= _Tsf_Model.DOShakePosition(.5f,0.2f,10);
    }
}
