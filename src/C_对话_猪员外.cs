/*
 * Places the 猪员外 character according to the saved _猪员外_阶段 and advances that stage when dialogs
 * finish. With _在黄金之国 set, the character appears at stages 1 and 3. Otherwise it appears at stage
 * 2. Entering the trigger picks a dialog from the location and the _获得醒酒石 flag, and the dialog's
 * callback writes the next stage.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.Serialization;

public class C_对话_猪员外 : MonoBehaviour
{
    [Header("没有就在卧虎寺呗")]
    public bool _在黄金之国; //最开始场景  
    public GameObject _GO_对话角色;
    public Collider2D _Co_碰撞;
    public Collider2D _Co_触发;
    public C_黄金之国_门 _黄金之国_门;

    private void OnEnable()
    {
        // Stages other than 1, 2 and 3 leave the character hidden at both locations. For example,
        // stage 4 hides it everywhere.
        var 阶段 = MyDataManager.Instance._Data_SL._猪员外_阶段;
        bool 是否创建对话角色 = false;
        if (_在黄金之国)
        {
            //如果应该在黄金之国
            if (阶段 == 1 || 阶段 == 3)
            {
                //如果阶段为1或3 则创建
                是否创建对话角色 = true;
            }
        }
        else
        {
            //如果在卧虎寺
            if (阶段 == 2)
            {
                //且阶段等于2 则创建
                是否创建对话角色 = true;
            }
        }
        // The visual, the solid collider and the trigger are switched together, so a hidden
        // character neither blocks nor triggers.
        _GO_对话角色.SetActive(是否创建对话角色);
        _Co_碰撞.enabled = 是否创建对话角色;
        _Co_触发.enabled = 是否创建对话角色;
    }
    /// <summary>
    /// Runs for whatever collider enters. Unlike the other dialog scripts, no layer check is made
    /// here.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        F_触发对话();
    }
    /// <summary>
    /// The stage is only changed in callbacks. Visibility is not recomputed until the next
    /// OnEnable.
    /// </summary>
    private void F_触发对话()
    {
        var 阶段 = MyDataManager.Instance._Data_SL._猪员外_阶段;
        if (_在黄金之国)
        {
            //黄金之国触发猪员外
            if (MyDataManager.Instance._Data_SL._获得醒酒石)
            {
                //已完成黄金之国对话任务
                UIManager.Instance.F_触发对话(Enum_对话.新朱员外任务解锁对话, F_猪员外_四阶段);
            }
            else
            {
                // With a null callback, this dialog leaves the stage unchanged and can be
                // repeated.
                UIManager.Instance.F_触发对话(Enum_对话.黄袍员外任务1, null);
            }
        }
        else
        {
            //卧虎寺触发猪员外
            UIManager.Instance.F_触发对话(Enum_对话.黄袍员外任务3, F_猪员外_三阶段);
        }
    }
    private void F_猪员外_二阶段()
    {
        MyDataManager.Instance._Data_SL._猪员外_阶段 = 2;
    }
    private void F_猪员外_三阶段()
    {
        MyDataManager.Instance._Data_SL._猪员外_阶段 = 3;
    }
    /// <summary>
    /// The trigger is disabled first so that stage 4 cannot restart the dialog while the object
    /// stays enabled.
    /// </summary>
    private void F_猪员外_四阶段()
    {
        _Co_触发.enabled = false;
        MyDataManager.Instance._Data_SL._猪员外_阶段 = 4;
        // The door is optional. Without one assigned, only the stage changes.
        _黄金之国_门?.F_开门();
    }


}
