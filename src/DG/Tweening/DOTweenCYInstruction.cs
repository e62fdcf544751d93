using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Yield instructions for coroutines. Each one also stops waiting once the tween is killed
    /// (t.active false), so a killed tween never leaves the coroutine stuck.
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>
        /// Use it inside a coroutine to wait for a tween to complete.
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;
            public override bool keepWaiting { get { return t.active && !t.IsComplete(); } }
            public WaitForCompletion(Tween tween) { t = tween; }
        }

        /// <summary>
        /// Use it inside a coroutine to wait for a tween to be rewound.
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;
            /// <summary>
            /// Waits until the tween has played at least once and its position is back at 0, which
            /// makes the product zero.
            /// </summary>
            public override bool keepWaiting { get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); } }
            public WaitForRewind(Tween tween) { t = tween; }
        }

        /// <summary>
        /// Use it inside a coroutine to wait for a tween to be killed.
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;
            public override bool keepWaiting { get { return t.active; } }
            public WaitForKill(Tween tween) { t = tween; }
        }

        /// <summary>
        /// Use it inside a coroutine to wait for a tween to have gone through the specified loops.
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;
            public override bool keepWaiting { get { return t.active && t.CompletedLoops() < elapsedLoops; } }
            public WaitForElapsedLoops(Tween tween, int elapsedLoops) { t = tween; this.elapsedLoops = elapsedLoops; }
        }

        /// <summary>
        /// Use it inside a coroutine to wait for a tween to reach the specified position (loops included, loops from 0 to infinite).
        /// <para>EG if you have a tween of 1 second with 2 loops, and want to wait until it's half of the second loop,
        /// you will have to specify 1.5f</para>
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;
            /// <summary>
            /// Compares position plus the completed loops' duration. For example, position 0.5 of a
            /// 1 second tween with 1 completed loop gives 0.5 + 1 = 1.5.
            /// </summary>
            public override bool keepWaiting { get { return t.active && t.position + t.CompletedLoops() * t.Duration(false) < position; } }
            public WaitForPosition(Tween tween, float position) { t = tween; this.position = position; }
        }

        /// <summary>
        /// Use it inside a coroutine to wait for a tween to start.
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;
            public override bool keepWaiting { get { return t.active && !t.playedOnce; } }
            public WaitForStart(Tween tween) { t = tween; }
        }
    }
}
