/*
 * Gives UI panels a cached CanvasGroup and a visibility switch that shows or hides the whole panel
 * at once.
 */
using UnityEngine;
using DG.Tweening;
public abstract class UIBase : MonoBehaviour
{

    protected CanvasGroup _mCG;
    /// <summary>
    /// Fetched lazily on first access and cached in _mCG.
    /// </summary>
    public CanvasGroup _CG
    {
        get
        {
            if (_mCG == null)
            {
                _mCG = GetComponent<CanvasGroup>();
            }
            return _mCG;
        }
    }
    protected bool _m可见性 = false;
    /// <summary>
    /// The setter turns alpha, interactable and blocksRaycasts on or off together. The getter
    /// returns only the stored flag, so direct CanvasGroup edits elsewhere don't change it.
    /// </summary>
    public virtual bool _可见性
    {
        get
        {
            return _m可见性;
        }
        set
        {
            if (value == true)
            {
                _CG.alpha = 1;
            }
            else
            {
                _CG.alpha = 0;
            }
            _CG.interactable = value;
            _CG.blocksRaycasts = value;
            _m可见性 = value;
        }
    }

}
