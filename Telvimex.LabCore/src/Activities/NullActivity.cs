using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// This activity should never be invoked. Instead, use a NullActivityHandler,
  /// connected to this activity.
  /// </summary>
  public sealed class NullActivity : ActivityBase
  {
    internal NullActivity()
    {
    }

    public override void Execute(ActivityContext context)
    {
      // Always throws, so a runner must handle this type itself rather than call Execute.
      throw new NotSupportedException("This activity should not be invoked at all.");
    }
  }
}
