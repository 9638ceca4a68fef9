/*
 * Drives one floating eye: Awake hides its three sprites and Start caches the player's transform.
 * Update turns the pupil toward the player, and F_Init fades the sprites in and starts endless
 * randomized bob, pulse and drift tweens. F_销毁 fades the sprites out and destroys the object after
 * a 1-second timer, and OnDestroy kills the looping tweens on the three animated transforms.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class EnemyAI_百眼魔君_眼球 : MonoBehaviour
{
	public Transform _Tsf_眼球;

	public Transform _Model_眼白;

	public Transform _Model_眼珠;

	public SpriteRenderer _SR_眼球;

	public SpriteRenderer _SR_眼珠;

	public SpriteRenderer _SR_影子;

	private Transform _Tsf_Player;

	private void Awake()
	{
		_SR_眼球.SetAlpha(0f);
		_SR_眼珠.SetAlpha(0f);
		_SR_影子.SetAlpha(0f);
	}

	private void Start()
	{
		_Tsf_Player = BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform;
	}

	private void Update()
	{
		// Skips tracking whenever the cached player transform is null or has been destroyed.
		if (!(_Tsf_Player == null))
		{
			Vector3 方向 = (_Tsf_Player.position - _Model_眼珠.position).normalized;
			// Converting into 眼白 local space keeps the pupil offset correct while the white bobs
			// and scales.
			Vector3 position = _Model_眼白.InverseTransformDirection(方向);
			// The 0.18 factor bounds the pupil offset to a 0.18-unit radius, and Lerp smooths it;
			// at 60 fps the blend factor is about 0.133 per frame.
			_Model_眼珠.localPosition = Vector3.Lerp(_Model_眼珠.localPosition, position * 0.18f, 8f * Time.deltaTime);
		}
	}

	public void F_Init()
	{
		// The spawn position is captured before the drift path starts so that the path circles it.
		Vector3 position = base.transform.position;
		_Tsf_眼球.localPosition = new Vector3(0f, UnityEngine.Random.Range(4f, 8f), 0f);
		_SR_眼球.DOFade(0.95f, UnityEngine.Random.Range(0.4f, 0.8f)).SetEase(Ease.OutSine);
		_SR_眼珠.DOFade(0.95f, UnityEngine.Random.Range(0.4f, 0.8f)).SetEase(Ease.OutSine);
		_SR_影子.DOFade(0.5f, UnityEngine.Random.Range(0.4f, 0.8f)).SetEase(Ease.OutSine);
		_Tsf_眼球.localScale = Vector3.one;
		// A loop count of -1 makes the Yoyo pulse repeat forever, until OnDestroy's DOKill.
		_Tsf_眼球.DOScale(UnityEngine.Random.Range(1.05f, 1.12f), UnityEngine.Random.Range(0.9f, 1.5f)).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
		// Because the move is relative, the bob is added on top of the white's current local y.
		_Model_眼白.DOLocalMoveY(UnityEngine.Random.Range(0.2f, 0.5f), UnityEngine.Random.Range(1.2f, 2f)).SetRelative(isRelative: true).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
		Vector3[] 路径 = new Vector3[4]
		{
			position + new Vector3(UnityEngine.Random.Range(0.15f, 0.25f), UnityEngine.Random.Range(0.08f, 0.15f), 0f),
			position + new Vector3(UnityEngine.Random.Range(-0.25f, -0.15f), UnityEngine.Random.Range(-0.15f, -0.08f), 0f),
			position + new Vector3(UnityEngine.Random.Range(0.08f, 0.18f), UnityEngine.Random.Range(-0.22f, -0.12f), 0f),
			position
		};
		// The last waypoint equals the start, so the CatmullRom path returns to the spawn point.
		base.transform.DOPath(路径, UnityEngine.Random.Range(3.5f, 5.5f), PathType.CatmullRom).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}

	private void OnDestroy()
	{
		_Tsf_眼球.DOKill();
		_Model_眼白.DOKill();
		base.transform.DOKill();
	}

	public void F_销毁()
	{
		float duration = UnityEngine.Random.Range(0.35f, 0.6f);
		_SR_眼球.DOFade(0f, duration).SetEase(Ease.InSine);
		_SR_眼珠.DOFade(0f, duration).SetEase(Ease.InSine);
		_SR_影子.DOFade(0f, duration).SetEase(Ease.InSine);
		// The 1-second delay outlasts the longest 0.6-second fade, so the eye is fully transparent
		// before it is destroyed.
		BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(base.gameObject, 1f, delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}
}
