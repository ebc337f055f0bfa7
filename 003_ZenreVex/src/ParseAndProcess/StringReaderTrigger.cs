/*
 * Matches TriggerString one character at a time as characters are fed to OnReaded. It runs Action
 * and returns true only on the character that completes the match. After it fires, every later
 * call returns false. ClearState resets match progress but not the fired flag.
 */
using System;

namespace ZenreVex.ParseAndProcess
{
  public class StringReaderTrigger
  {
    public int StateLength;
    public string TriggerString;
    public char FirstChar;
    public bool _isInInitialState;
    public Action Action;
    private bool triggered;

    public bool OnReaded(char c)
    {
      if (_isInInitialState)
      {
        if (FirstChar == c)
        {
          if (triggered)
            return false;

          // A one-character trigger fires on its first match.
          if (TriggerString.Length == 1)
          {
            triggered = true;
            _isInInitialState = false;
            Action();
            return true;
          }

          StateLength++;
          _isInInitialState = false;
          return false;
        }

        return false;
      }

      if (triggered)
        return false;

      if (TriggerString[StateLength] == c)
      {
        StateLength++;

        if (StateLength == TriggerString.Length)
        {
          triggered = true;
          Action();
          return true;
        }

        _isInInitialState = false;
        return false;
      }

      // Restarts the match, counting this character as a new start if it equals FirstChar. For
      // trigger "ab" fed "aab", the second 'a' sets the length to 1 and 'b' then fires.
      StateLength = FirstChar == c ? 1 : 0;
      return false;
    }

    public void ClearState()
    {
      StateLength = 0;
    }
  }
}
