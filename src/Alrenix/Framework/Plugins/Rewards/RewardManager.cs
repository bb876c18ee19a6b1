/*
 * A ScriptableObject asset whose only content is a serialized list of Reward entries.
 */
using System.Collections.Generic;
using Alrenix.Framework.Progress;
using Alrenix.Framework.Saving;
using Alrenix.Framework.Utility;
using UnityEngine;


namespace Alrenix.Framework.Rewards
{
    public class RewardManager : ScriptableObject
    {
        public List<Reward> Rewards;
    }
}
