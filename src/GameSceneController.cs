/*
 * Moves parallax layers using the camera's clamped horizontal follow position, and hands the
 * scene's boundary markers to CameraController. F_初始化 subscribes and sets the bounds; OnDisable
 * unsubscribes. Each layer's x is the follow x times a fixed factor: 0.1 and 0.2 for the far
 * layers, 0.3 for the near one, and -0.2 for the foreground, so the foreground moves against the
 * camera.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 场景 背景和前景运动
/// </summary>
public class GameSceneController : MonoBehaviour {
    public Transform _Tsf_背景层远1;
    public Transform _Tsf_背景层远;
    public Transform _Tsf_背景层近;
    public Transform _Tsf_场景层;
    public Transform _Tsf_前景层;

    #region 边界 相机边界和 镜头边界。摄像机不跟随时
    public Transform _Tsf_左边界;
    public Transform _Tsf_右边界;
    public Transform _Tsf_上边界;
    public Transform _Tsf_下边界;

    #endregion
    public void F_初始化() {
        CameraController.Instance._On_LateUpdate += OnLateUpdate; //镜头移动的过程中让背景移动
        F_更新边界();
    }

    #region lerp移动方案 可以快速调整前景后景移动比例就可以得到想见方案22
    public void F_更新边界() {
        // Only the x of the side markers and the y of the top and bottom markers are used.
        CameraController.Instance.F_刷新边界(_Tsf_左边界.position, _Tsf_右边界.position, _Tsf_上边界.position, _Tsf_下边界.position);
        CameraController.Instance.F_重置镜头偏移();
    }
    private void OnDisable() {
        CameraController.Instance._On_LateUpdate -= OnLateUpdate;
    }
    private void OnLateUpdate(float playerX) {
        F_前景层(playerX);
        F_背景层近(playerX);
        F_背景层远(playerX);
        F_背景层远1(playerX);
    }
    private void F_前景层(float playerX) {
        // 让前景的移动速度大于玩家，大的比例从清晰可见度不同出发
        float posX = -playerX * 0.2f;
        // Every layer's world y is reset to 0, so the layers do not follow vertically.
        _Tsf_前景层.position = new Vector2(posX, 0);
    }
    private void F_背景层近(float playerX) {
        // 让背景的移动速度小于玩家
        float a = 0.3f;
        float posX = playerX * a;
        _Tsf_背景层近.position = new Vector2(posX, 0);
    }
    private void F_背景层远(float playerX) {
        // 让背景的移动速度小于玩家
        float a = 0.2f;
        float posX = playerX * a;
        _Tsf_背景层远.position = new Vector2(posX, 0);
    }
    private void F_背景层远1(float playerX) {
        // 让背景的移动速度小于玩家
        float a = 0.1f;
        float posX = playerX * a;
        _Tsf_背景层远1.position = new Vector2(posX, 0);
    }
    #endregion
}
