/*
 * Animates a fling after touch release. StartInertia records speed, direction and start time, then
 * hooks the composition target's per-frame Rendering event. Each frame computes the distance
 * travelled under constant deceleration, raises InertiaManipulation with the change since the last
 * frame, and once the deceleration time has passed unhooks and raises Stopped.
 */
using System;
using Telvimex.LabCore;
using Telvimex.LabCore.Util;
using Telvimex.LabCore.UI.Controls.Gesture.Infrastructure;

namespace Telvimex.LabCore.UI.Controls.Gesture.Inertia
{
	public sealed class InertiaProcessor : IInertiaProcessor
	{
		private readonly IDateTimeSupplier dateTimeSupplier;

		private readonly ICompositionTarget compositionTarget;
		private DateTime startDateTime;

		private double initialSpeed;
		
		private TouchVector direction;
		private TouchVector position;

		private bool started;

		public InertiaProcessor(
			IDateTimeSupplier dateTimeSupplier,
			ICompositionTarget compositionTarget)
		{
		    Guard.ArgumentIsNotNull(dateTimeSupplier, () => dateTimeSupplier);
            Guard.ArgumentIsNotNull(compositionTarget, () => compositionTarget);

			this.dateTimeSupplier = dateTimeSupplier;
			this.compositionTarget = compositionTarget;
		}

		private void UpdateAnimation(object sender, EventArgs e)
		{
			// Speed falls at 800 units per second squared, so it reaches zero after speed/800
			// seconds; a speed of 1600 gives 2 seconds.
			var duration = Math.Abs(this.initialSpeed / -800.0);
			// Clamping at duration keeps the final frame at the peak displacement instead of
			// moving back once speed would turn negative.
			var elapsed = Math.Min(duration, (this.dateTimeSupplier.UtcNow - this.startDateTime).TotalSeconds);

			// Displacement is v·t − 400·t², 400 being half of 800; with v = 1600 at t = 2 this is
			// 3200 − 1600 = 1600, the farthest point.
			var displacement = (elapsed * this.initialSpeed) + (-400 * elapsed * elapsed);

			var center = displacement * this.direction;
			this.OnInertiaManipulationEventArgs(new InertiaManipulationEventArgs(center - this.position));

			if (elapsed >= duration)
			{
				this.StopInertia();
				return;
			}

			this.position = center;
		}

		public void StartInertia(TouchVector velocity)
		{
			if (this.started)
			{
				throw new InvalidOperationException("Cannot start a started inertia processor.");
			}
			
			var speed = velocity.Magnitude;

			// Note: Does not support a zero speed.
			if (speed == 0)
			{
				throw new ArgumentException("Initial velocity cannot be zero.");
			}

			this.startDateTime = this.dateTimeSupplier.UtcNow;
			this.initialSpeed = speed;
			this.direction = velocity.Direction;
			this.started = true;

		    this.compositionTarget.Rendering += this.UpdateAnimation;
		}

		public void StopInertia()
		{
		    this.compositionTarget.Rendering -= this.UpdateAnimation;
		    this.OnStopped();
		}

		#region Stopped
		
		public event EventHandler Stopped;
		
        private void OnStopped()
		{
		    var handler = this.Stopped;

			if (handler != null)
			{
			    handler(this, EventArgs.Empty);
			}
		}

		#endregion
		#region InertiaManipulation
		
		public event EventHandler<InertiaManipulationEventArgs> InertiaManipulation;

		private void OnInertiaManipulationEventArgs(InertiaManipulationEventArgs e)
		{
			var handler = this.InertiaManipulation;

			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion
	}
}
