namespace Alrenix.Module.Challenge
{
    /// <summary>
    /// A challenge as the controller and the challenge event handlers drive it.
    /// </summary>
    public interface IChallengeModel
    {
        void StartChallenge();
        void UpdateProgress(int amount);
        void SetDefaultProgressAllowed(bool value);
        void ToggleProgressAllowed(bool value);
        void SetDefaultConditionValue(bool value);
        void SetConditionReached(bool value);
        void CompletionCheck();
        ChallengeData GetChallengeData();
        int GetChallengeIndex();
        int GetChallengeIteration();
        int GetChallengeNumber();
    }
}
