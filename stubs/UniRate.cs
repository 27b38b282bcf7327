// Stand-in for the UniRate plug-in: no store, no network, no dialog. A prompt is counted and raises the
// event of the answer that the host set (as the player would tap it); with none set it stays unanswered.
using System;

public class UniRate
{
    public static UniRate Instance { get; } = new UniRate();
    public event Action OnUserAttemptToRate, OnUserDeclinedToRate, OnUserWantReminderToRate;
    /// <summary>"rate", "decline" or "remind".</summary>
    public string answer;
    public int prompts;

    public void PromptIfNetworkAvailable()
    {
        prompts++;
        if (answer == "rate") OnUserAttemptToRate?.Invoke();
        if (answer == "decline") OnUserDeclinedToRate?.Invoke();
        if (answer == "remind") OnUserWantReminderToRate?.Invoke();
    }
}
