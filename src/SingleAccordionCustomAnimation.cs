using System;

namespace QUASAREL
{
    /// <summary>
    /// 手风琴菜单自定义动画
    /// </summary>
    public class SingleAccordionCustomAnimation
    {
        /// <summary>
        /// 自定义动画
        /// </summary>
        /// <param name="key">动画键</param>
        /// <param name="target">动画目标</param>
        /// <param name="animationUsedTime">动画已经使用的时间</param>
        /// <param name="animationAllTime">动画结束时间</param>
        /// <param name="isLayout">是否需要更新位置</param>
        /// <param name="tag">用户数据</param>
        public SingleAccordionCustomAnimation(string key, object target, int animationUsedTime, int animationAllTime, bool isLayout, object tag)
        {
            Key = key;
            Target = target;
            AnimationUsedTime = animationUsedTime;
            AnimationAllTime = animationAllTime;
            IsLayout = isLayout;
            Tag = tag;
        }

        /// <summary>
        /// 动画键
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// 动画目标
        /// </summary>
        public object Target { get; }

        /// <summary>
        /// 动画已经使用的时间 (毫秒)
        /// </summary>
        public int AnimationUsedTime { get; set; }

        /// <summary>
        /// 动画结束时间 (毫秒)
        /// </summary>
        public int AnimationAllTime { get; }

        /// <summary>
        /// 动画是否需要更新节点位置
        /// </summary>
        public bool IsLayout { get; }

        /// <summary>
        /// 用户数据
        /// </summary>
        public object Tag { get; }
    }

    /// <summary>
    /// 节点事件数据 (NodeClick)
    /// </summary>
    public class SingleAccordionNodeEventArgs : EventArgs
    {
        public SingleAccordionNodeEventArgs(SingleAccordionNode node)
        {
            Node = node;
        }

        /// <summary>
        /// 节点
        /// </summary>
        public SingleAccordionNode Node { get; }
    }
}
