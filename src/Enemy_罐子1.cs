/*
 * Enemy_罐子1 is a breakable pot that takes hits through IBeAttack. The first hit raises _Event_死亡,
 * disables the collider and starts the breaking coroutine. After 0.1 s there is a 40% chance to
 * show the C_灵蕴 child, play a sound and grant 5 experience, and 3 s later the object deactivates.
 * F_显示 keeps a broken pot hidden until F_重置 clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using BELTELIO;

public class Enemy_罐子1 : MonoBehaviour, IBeAttack, IEnemy
{
    GameObject _GO_灵蕴;
    Animator _Ani;
    Collider2D _Co2D;

    public int _阵营 { get => 3; set => Debug.LogError("？？？？？"); }

    /// <summary>
    /// The event starts with an empty handler, so invoking it never fails for lack of subscribers.
    /// </summary>
    public event Action _Event_死亡 = () => { };

    public bool _Is死亡;

    private void Awake()
    {
        _Ani = GetComponent<Animator>();
        _GO_灵蕴 = transform.Find("C_灵蕴").gameObject;
        _Co2D = GetComponent<Collider2D>();
    }

    public void BeAttack(AttackInfo attackInfo)
    {
        // Only the first hit counts. StartCoroutine runs Cor_破碎 up to its first yield at once, so
        // _Is死亡 is set before this call returns.
        if (_Is死亡) return;

        _Event_死亡?.Invoke();
        _Co2D.enabled = false;
        StartCoroutine(Cor_破碎());
    }

    IEnumerator Cor_破碎()
    {
        _Ani.Play("破碎");
        AudioManager.Instance.F_Play_SFX_打碎罐子();
        _Is死亡 = true;
        yield return new WaitForSeconds(0.1f);
        if (UnityEngine.Random.value < 0.4f)
        {
            _GO_灵蕴.SetActive(true);
            AudioManager.Instance.F_Play_SFX_收集灵韵();
            GameManager.Instance.F_获得经验(5);
        }
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }

    public Vector2 _BeAttack_Pos { get ; set ; }

    public float _BeAttack_击退力度 { get; set; }

    public void F_隐藏() { }

    public void F_显示()
    {
        if (_Is死亡)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
    }

    public void F_重置()
    {
        _Is死亡 = false;
        _Co2D.enabled = true;
        // Reset does not reactivate the object. F_显示 does that once _Is死亡 is false.
        _GO_灵蕴.SetActive(false);
    }
}
