/*
 * Pairs a save identifier with a SaveObjectType, both held in public fields that the constructor
 * sets.
 */
using UnityEngine;

namespace Alrenix.Framework.Saving
{
    public class SaveKeyPair
    {
        public string identifier;
        public SaveObjectType type;

        public SaveKeyPair(string identifier, SaveObjectType type)
        {
            this.identifier = identifier;
            this.type = type;
        }
    }
}
