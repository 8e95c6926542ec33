using System;

namespace QUASAREL
{
    /// <summary>
    /// 动画缓动计算
    /// </summary>
    public static class AnimationHelper
    {
        /// <summary>
        /// 缓出：进度 used/all 的缓出值 1-(1-t)^power，开始快、结束慢
        /// </summary>
        /// <param name="used">已用时间</param>
        /// <param name="all">总时间</param>
        /// <param name="power">缓动强度 (1 为匀速)</param>
        public static double EaseOut(double used, double all, double power)
        {
            return 1 - Math.Pow(1 - used / all, power);
        }
    }
}
