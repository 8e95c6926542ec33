using System;
using System.Collections.Generic;

namespace QUASAREL {
    /// <summary>
    /// Slide滑块值变化事件
    /// </summary>
    public class MultidropSlideValueChangedEventArgs : EventArgs {
        private readonly MultidropSlideLump triggerLump;
        private readonly MultidropSlideLump currentLump;
        /// <summary>
        /// The list is exposed by reference, so handlers see and can change the same list the
        /// raiser passed in.
        /// </summary>
        private readonly List<MultidropSlideLump> influencedLumps;

        /// <summary>
        /// 触发该事件的滑块
        /// </summary>
        public MultidropSlideLump TriggerLump { get { return triggerLump; } }

        /// <summary>
        /// 当该滑块改变了 Value 值
        /// </summary>
        public MultidropSlideLump CurrentLump { get { return currentLump; } }

        /// <summary>
        /// 如果 T2T 滑块禁止相邻的滑块穿过，那么该属性将告诉你 Focused 滑块调整之后导致那些被影响的滑块 Value 已调整
        /// </summary>
        public List<MultidropSlideLump> InfluencedLumps { get { return influencedLumps; } }
        /// <summary>
        /// 初始化信息
        /// </summary>
        /// <param name="triggerLump">触发引擎的滑块信息</param>
        /// <param name="currentLump">当前已设置的滑块信息</param>
        /// <param name="influencedLumps">挤压的滑块信息</param>
        public MultidropSlideValueChangedEventArgs(MultidropSlideLump triggerLump, MultidropSlideLump currentLump, List<MultidropSlideLump> influencedLumps) {
            this.triggerLump = triggerLump;
            this.currentLump = currentLump;
            this.influencedLumps = influencedLumps;
        }
    }
}
