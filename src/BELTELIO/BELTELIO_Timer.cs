/*
 * Tracks one repeating timer that the caller advances by calling UpdateTime every tick with three
 * time values. The method first uses up the start delay, then adds scaled, unscaled or frame time
 * according to the mode. It returns true each time a full loop period has passed.
 */
using System;
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// 计时器/
    /// </summary>
    public class BELTELIO_Timer
    {
        public object _Owner;
        public int _ID; //每一个计时器都有属于自己的ID
        public float _单次循环时间; //计时器单次循环消耗的时间
        public Action _OnComplete; //计时器结束之后执行的方法
        public float _延时启动时间; //计时器延时启动的时间
        public BELTELIO_UpdateTimeMode _更新模式; //计时器时间更新的模式
        public int _循环次数; //计时器需要循环的次数
        public bool _Is完成; //计时器是否已经完成
        private float _Timer;//实时计时


        /// <summary>
        /// 定时器/
        /// </summary>
        public BELTELIO_Timer(object Owner, int ID, float 单次循环时间, Action OnComplete = null, float 延时启动时间 = 0,BELTELIO_UpdateTimeMode 更新模式 = BELTELIO_UpdateTimeMode.默认, int 循环次数 = 1)
        {
            _Owner = Owner;
            _ID = ID;
            _单次循环时间 = 单次循环时间;
            _OnComplete = OnComplete;
            _延时启动时间 = 延时启动时间;
            _更新模式 = 更新模式;
            _循环次数 = 循环次数;

            _Is完成 = false;
            _Timer = 0;
        }

        /// <summary>
        /// 更新时间/
        /// <param name="dt">缩放后的时间</param>
        /// <param name="undt">未缩放的时间</param>
        /// <param name="f">帧计算</param>
        /// </summary>
        public bool UpdateTime(float dt,float undt,float f)
        {
            if (_延时启动时间 > 0) //延时启动计时器时间
            {
                // The delay always counts down with scaled dt, whatever the mode, and the tick
                // that ends the delay adds nothing to _Timer.
                _延时启动时间 -= dt;
                return false;
            }
            else
            {
                switch (_更新模式)
                {
                    // A mode value outside the listed members falls back to scaled time.
                    default:
                    case BELTELIO_UpdateTimeMode.默认:
                        _Timer += dt;
                        break;
                    case BELTELIO_UpdateTimeMode.未缩放时间:
                        _Timer += undt;
                        break;
                    case BELTELIO_UpdateTimeMode.帧计算:
                        _Timer += f;
                        break;
                }

                if (_Timer >= _单次循环时间)
                {
                    // Subtracting the period keeps the overshoot: with period 1 and ticks of 0.6,
                    // _Timer goes 0.6, then 1.2→0.2 (true), 0.8, then 1.4→0.4 (true). At most one
                    // loop fires per call.
                    _Timer -= _单次循环时间;
                    // This class never sets _Is完成 and never calls _OnComplete, so the caller has
                    // to check _循环次数 and act on it.
                    _循环次数--;
                    return true;
                }
                else
                    return false;
            }
        }
    }


}
