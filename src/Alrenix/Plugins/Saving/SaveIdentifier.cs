/*
 * Declares SaveIdentifier, an empty class in the saving namespace.
 */
using UnityEngine;

namespace Alrenix.Framework.Saving
{
    public class SaveIdentifier
    {
    }
}
