using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QUASAREL
{
    /// <summary>
    /// 主线程动画控件基类 (所有控件共用一个界面线程计时器)
    /// </summary>
    [ToolboxItem(false)]
    public class MainThreadAnimationControl : DpiControl
    {
        /// <summary>
        /// 动画间隔 (毫秒)
        /// </summary>
        private const int AnimationInterval = 16;

        /// <summary>
        /// Created on the UI thread by the first AnimationStart, and shared by every control.
        /// </summary>
        private static System.Windows.Forms.Timer animationTimer;
        private static readonly List<MainThreadAnimationControl> animationControls = new List<MainThreadAnimationControl>();

        /// <summary>
        /// 开始动画 (已在动画中时不重复添加)
        /// </summary>
        public static void AnimationStart(MainThreadAnimationControl control)
        {
            if (animationControls.Contains(control))
            {
                return;
            }
            animationControls.Add(control);
            if (animationTimer == null)
            {
                animationTimer = new System.Windows.Forms.Timer() { Interval = AnimationInterval };
                animationTimer.Tick += AnimationTimer_Tick;
            }
            animationTimer.Start();
        }

        /// <summary>
        /// 停止动画 (未在动画中时无影响)
        /// </summary>
        public static void AnimationStop(MainThreadAnimationControl control)
        {
            animationControls.Remove(control);
            if (animationControls.Count == 0 && animationTimer != null)
            {
                animationTimer.Stop();
            }
        }

        /// <summary>
        /// A control may stop itself, or start another, from inside Animationing, so each tick
        /// walks a copy of the list. Disposed controls drop out.
        /// </summary>
        private static void AnimationTimer_Tick(object sender, EventArgs e)
        {
            foreach (MainThreadAnimationControl control in animationControls.ToArray())
            {
                if (control.IsDisposed)
                {
                    AnimationStop(control);
                }
                else if (animationControls.Contains(control))
                {
                    control.Animationing(AnimationInterval);
                }
            }
        }

        /// <summary>
        /// 动画处理 (每次计时器触发时调用)
        /// </summary>
        /// <param name="interval">距上次调用的时间 (毫秒)</param>
        protected virtual void Animationing(int interval)
        {
        }
    }
}
