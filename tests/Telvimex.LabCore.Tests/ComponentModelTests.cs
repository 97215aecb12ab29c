/*
 * Checks that a SubscribeChanged subscription keeps running after garbage collection even though
 * the caller drops both the returned subscription and its closure, so the observable alone must
 * keep them reachable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telvimex.LabCore.ComponentModel;
using Xunit;

namespace Telvimex.LabCore.Tests
{
    /// <summary>
    /// An observable object calls the actions subscribed to a property when that property changes.
    /// </summary>
    public class ComponentModelTests
    {
        public sealed class Sample : ObservableObject<Sample>
        {
            private int value;

            public int Value
            {
                get { return value; }
                set { this.value = value; OnPropertyChanged(() => Value); }
            }
        }

        /// <summary>
        /// Kept out of line so that no local of the test method holds the closure over seen or the
        /// discarded subscription.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IDisposable SubscribeRecording(Sample sample, List<int> seen)
        {
            return sample.SubscribeChanged(s => s.Value, s => seen.Add(s.Value));
        }

        [Fact]
        public void LambdaCapturingALocalIsStillCalledAfterACollection()
        {
            var sample = new Sample();
            var seen = new List<int>();
            SubscribeRecording(sample, seen);

            // Collecting, running finalizers and collecting again also reclaims anything that
            // finalization released, before Value is set.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            sample.Value = 5;

            Assert.Equal(new[] { 5 }, seen);
        }
    }
}
