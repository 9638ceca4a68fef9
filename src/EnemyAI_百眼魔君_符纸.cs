/*
 * Makes a paper object chase its original parent, used as an anchor, after detaching itself from
 * it in Start. It accelerates toward the anchor and tilts by its horizontal velocity. F_隐藏 sends
 * it straight up until it freezes above y = 20, and F_归位 resumes the chase. It destroys itself if
 * it starts unparented or if the anchor is destroyed.
 */
using UnityEngine;

public class EnemyAI_百眼魔君_符纸 : MonoBehaviour
{
	[Header("跟随参数")]
	private float _加速度 = 28f;

	private float _最大跟随速度 = 50f;

	private float _最大倾斜角度 = 75f;

	private float _倾斜响应速度 = 25f;

	/// <summary>
	/// This is the resting rotation, and every tilt is applied on top of it.
	/// </summary>
	private Quaternion _默认锚点旋转 = Quaternion.identity;

	private Transform _Tsf_符纸;

	private Transform _Tsf_跟随锚点;

	private float _当前跟随速度;

	private Vector3 _当前速度向量;

	private Quaternion _目标倾斜旋转;

	private bool _是否隐藏;

	private void Start()
	{
		if (base.transform.parent == null)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		_Tsf_符纸 = base.transform;
		_Tsf_跟随锚点 = base.transform.parent;
		base.transform.parent = null;
		_Tsf_符纸.position = _Tsf_跟随锚点.position;
		_Tsf_符纸.rotation = _Tsf_跟随锚点.rotation;
		_当前速度向量 = Vector3.zero;
		_是否隐藏 = false;
	}

	public void F_隐藏()
	{
		_是否隐藏 = true;
	}

	public void F_归位()
	{
		_是否隐藏 = false;
	}

	private void Update()
	{
		if (_Tsf_跟随锚点 == null)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		// While hidden, the target direction is always straight up, whatever the anchor is doing.
		Vector3 vector = ((!_是否隐藏) ? (_Tsf_跟随锚点.position - _Tsf_符纸.position) : new Vector3(0f, 1f, 0f));
		// The early return also skips the rotation Slerp, so a hidden paper keeps its last tilt.
		if (_是否隐藏 && base.transform.position.y > 20f)
		{
			return;
		}
		// Within 0.2 units of the anchor, the paper stops chasing and settles.
		if (vector.magnitude > 0.2f)
		{
			// At 28 units/s², the speed reaches the 50 cap after roughly 1.8 seconds.
			_当前跟随速度 = Mathf.Min(_当前跟随速度 + _加速度 * Time.deltaTime, _最大跟随速度);
			_当前速度向量 = Vector3.Lerp(_当前速度向量, vector.normalized * _当前跟随速度, 5f * Time.deltaTime);
			_Tsf_符纸.position += _当前速度向量 * Time.deltaTime;
			// The y component is dropped so that purely vertical motion never tilts the paper.
			Vector3 vector2 = new Vector3(_当前速度向量.x, 0f, _当前速度向量.z);
			// For example, a horizontal speed of 25 gives 25/50 × 75 = 37.5 degrees of tilt.
			float 倾斜角 = Mathf.Clamp(vector2.magnitude / _最大跟随速度, 0f, 1f) * _最大倾斜角度;
			Vector3 axis = Vector3.Cross(vector2.normalized, Vector3.up);
			_目标倾斜旋转 = Quaternion.AngleAxis(-倾斜角, axis) * _默认锚点旋转;
		}
		else
		{
			_当前跟随速度 = Mathf.Lerp(_当前跟随速度, 0f, 10f * Time.deltaTime);
			_目标倾斜旋转 = _默认锚点旋转;
		}
		_Tsf_符纸.rotation = Quaternion.Slerp(_Tsf_符纸.rotation, _目标倾斜旋转, _倾斜响应速度 * Time.deltaTime);
	}
}
