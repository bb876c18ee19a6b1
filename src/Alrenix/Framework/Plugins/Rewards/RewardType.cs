/*
 * Base class for reward kinds, where each subclass names itself through GetRewardType and may
 * override Flags, EnumString, GrantReward, SpecialEditor and IsRewardAvailable. A serialized
 * instance stores the chosen kind's name and an int, and caches that kind's flags and enum labels.
 * The static helpers use reflection to find subclasses in RewardType's own assembly. They create
 * each one with its parameterless constructor and compare its GetRewardType value against a stored
 * name. SetFlags uses that lookup to fill the cached fields from the matching subclass.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Alrenix.Framework.Rewards {
	[Serializable]
    public class RewardType
    {
        /// <summary>
        /// The values are bits that combine with |. Null is 0, meaning no bit is set, and SetFlags
        /// also reads it as "not yet resolved".
        /// </summary>
        [Flags]
        public enum TypeFlags
        {
            Null                    = 0,
            UsesSpecialEditor       = 1 << 0,
            AllowRanges             = 1 << 1,
            AllowRandom             = 1 << 2,
            IsBoolean               = 1 << 3,
            ShowAsEnum              = 1 << 4,
            ShowAsTime              = 1 << 5,
            ShowNothing             = 1 << 6
        }

        [SerializeField]private string rewardType;
        [SerializeField]private int rewardInt;

        [SerializeField]public TypeFlags flag;
        [SerializeField]public string[] enumString;

        private static string[] rewardTypesCache;
        
        public int RewardTypeInt
        {
            get
            {
                return rewardInt;
            }

            set
            {
                rewardInt = value;
            }
        }

        public string RewardTypeString
        {
            get
            {
                return rewardType;
            }

            set
            {
                rewardType = value;
            }
        }

        /// <summary>
        /// The static lookups match stored strings against this value, so two subclasses returning
        /// the same name resolve to whichever one Assembly.GetTypes lists first.
        /// </summary>
        public virtual string GetRewardType
        {
            get
            {
                return "N/A";
            }
        }

        public virtual TypeFlags Flags
        {
            get
            {
                return TypeFlags.Null;
            }
        }

        public virtual void GrantReward(Reward reward)
        {

        }

        public virtual string[] EnumString
        {
            get
            {
                return null;
            }
        }

        public virtual void SpecialEditor(Reward input)
        {

        }

        public virtual bool IsRewardAvailable(Reward reward)
        {
            return true;
        }

        /// <summary>
        /// Creates a throwaway instance of the matching subclass and reads its Flags property by
        /// reflection. It returns Null when no subclass name equals typeString.
        /// </summary>
        public static TypeFlags GetFlags(string typeString)
        {
            Type rewardClass = GetTypeFromName(typeString);
            if (rewardClass != null)
            {
                PropertyInfo info = rewardClass.GetProperty("Flags");
                object obj = Activator.CreateInstance(rewardClass);
                return (TypeFlags)info.GetValue(obj, null);
            }

            return TypeFlags.Null;
        }

        /// <summary>
        /// The lookup runs only while flag is still Null, so a kind whose Flags is itself Null is
        /// looked up again on every call. enumString is copied only when the ShowAsEnum bit is
        /// present. For example, ShowAsEnum|AllowRanges is 0b10010, and ANDing it with 0b10000
        /// gives a non-zero result.
        /// </summary>
        public void SetFlags()
        {
            if(flag == TypeFlags.Null)
            {
                Type rewardClass = GetTypeFromName(RewardTypeString);
                if (rewardClass != null)
                {
                    object obj = Activator.CreateInstance(rewardClass);
                    flag = ((RewardType)obj).Flags;

                    if ((flag & TypeFlags.ShowAsEnum) != 0)
                    {
                        enumString = ((RewardType)obj).EnumString;
                    }
                }
            }
        }

        /// <summary>
        /// The first call builds the name list by instantiating every subclass, and later calls
        /// return the static cache without rescanning. The order follows Assembly.GetTypes, and the
        /// cache is not cleared anywhere shown.
        /// </summary>
        public static string[] GetRewardTypes()
        {
            if (rewardTypesCache == null)
            {
                // Get list of types
                var type = typeof(RewardType);
                var references = type.Assembly.GetTypes();
                var customTypes = references.Where(x => x.IsSubclassOf(typeof(RewardType)));
                // Iterate
                int index = 0;
                int count = customTypes.Count();
                string[] types = new string[count];
                foreach (var item in customTypes)
                {
                    PropertyInfo info = item.GetProperty("GetRewardType");
                    object obj = Activator.CreateInstance(item);
                    string tempTypeString = (info.GetValue(obj, null)).ToString();
                    types[index++] = tempTypeString;
                }

                rewardTypesCache = types;
                return types;
            }
            
            return rewardTypesCache;
            
        }

        /// <summary>
        /// Nothing is cached here, so each call rescans the assembly and instantiates subclasses
        /// one by one until a name matches. It returns null if none does.
        /// </summary>
        public static Type GetTypeFromName(string name)
        {
            // Get list of types
            var type = typeof(RewardType);
            var references = type.Assembly.GetTypes();
            var customTypes = references.Where(x => x.IsSubclassOf(typeof(RewardType)));
            // Iterate

            foreach (var item in customTypes)
            {
                PropertyInfo info = item.GetProperty("GetRewardType");
                object obj = Activator.CreateInstance(item);
                string tempTypeString = (info.GetValue(obj, null)).ToString();
                if (tempTypeString == name)
                {
                    return item;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Returns a fresh instance of the subclass whose GetRewardType equals name, built from
        /// that type's parameterless constructor.
        /// </summary>
        public static RewardType GetRewardTypeFromName(string name)
        {
            return (RewardType)(Activator.CreateInstance(GetTypeFromName(name)));
        }

    }
}
