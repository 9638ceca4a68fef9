/*
 * Plays one dialogue entry as a typewriter sequence: fades the panel in, shows each line's speaker
 * portrait and name, and reveals the text character by character on unscaled time. It waits for
 * any key before the next line, then fades the panel out and calls the caller's callback. Only one
 * sequence coroutine runs at a time.
 */
using System.Collections;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_对话 : UIBase {
    public float _打字间隔 = 0.2f;

    public Image _Img_对话框;
    public Text _Text_说话的人Name;
    public Text _Text_对话文本;

    Coroutine _Cor_对话;
    /// <summary>
    /// Starting a new dialogue stops the running one first, so the stopped sequence's end callback
    /// never fires.
    /// </summary>
    public void F_开始对话(DataInfo_一条对话 对话_一条对话, System.Action UI结束回调) {
        if (_Cor_对话 != null) {
            StopCoroutine(_Cor_对话);
        }
        _Cor_对话 = StartCoroutine(Cor_对话(对话_一条对话, UI结束回调));
    }
    /// <summary>
    /// Stops the sequence without fading the panel or invoking the callback.
    /// </summary>
    public void F_关闭对话() {
        if (_Cor_对话 != null) { StopCoroutine(_Cor_对话); _Cor_对话 = null; }
    }
    IEnumerator Cor_对话(DataInfo_一条对话 对话_一条对话, System.Action UI结束回调) {
        var Data_对话 = MyDataManager.Instance._SOData_对话;

        //对话框背景图
        _Img_对话框.sprite = Data_对话.F_得到对话框(0)._说话人头像;
        _Text_说话的人Name.text = "";
        _Text_对话文本.text = "";

        //前置
        _CG.blocksRaycasts = true;
        _CG.DOFade(1, 0.3f).SetUpdate(true);

        var list_dialog = 对话_一条对话._对话内容;
        foreach (DataInfo_对话内容_Item 对话内容 in list_dialog) {
            yield return null;
            DataInfo_对话框 dataInfo_对话框 = Data_对话.F_得到对话框(对话内容._说话人ID);
            _Img_对话框.sprite = dataInfo_对话框._说话人头像;
            _Text_说话的人Name.text = dataInfo_对话框._说话人Name + ":";

            string 最终文本 = 对话内容._说话内容;

            bool canNext = false;
            // Character count i is shown only after i+1 full intervals, so with the 0.2 s default
            // a ten-character line takes about two seconds. A key press sets canNext, but the
            // current interval still finishes before the loop jumps to the full text.
            for (int i = 0; i < 最终文本.Length; i++) {
                float timer = 0;
                while (true) {
                    timer += Time.unscaledDeltaTime;
                    if (timer >= _打字间隔) {
                        break;
                    }
                    //只要有 按下任意键
                    if (MyInputManager.Instance._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame()) {
                        canNext = true;
                    }
                    yield return null;
                }
                if (canNext) break;
                string cutStr = 最终文本.Substring(0, i);
                _Text_对话文本.text = cutStr;
            }
            //确保最后的字母更新
            _Text_对话文本.text = 最终文本;
            // The advance loop starts checking on the next frame, so a press made in the frame
            // typing finished is not read as the advance.
            yield return null;

            while (true) {
                //只要有 按下任意键
                if (MyInputManager.Instance._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame()) { break; }
                yield return null;
            }

        }


        //后置
        _Cor_对话 = null;
        _CG.blocksRaycasts = false;
        _CG.DOFade(0, 0.3f).SetUpdate(true);
        yield return null;
        // The callback runs one frame after the fade-out starts, not after it ends.
        UI结束回调();
    }

}
