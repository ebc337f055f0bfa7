/*
 * Runs a callback at most once: Check tests the condition until it first holds, then fires the
 * callback and returns true only that one time.
 */
using System;

namespace ZenreVex.ParseAndProcess
{
  public class ParseTrigger : IParseTrigger
  {
    private readonly Func<bool> check;
    private readonly Action onTriggered;
    private bool triggered;

    public ParseTrigger(Func<bool> check, Action onTriggered)
    {
      this.check = check;
      this.onTriggered = onTriggered;
    }

    public bool Check()
    {
      if (!triggered)
      {
        if (check.Invoke())
        {
          // The flag is set before the callback runs, so a Check made from inside the callback
          // returns false.
          triggered = true;
          onTriggered.Invoke();
          return true;
        }

        return false;
      }

      return false;
    }
  }
}
