/*
 * Declares an empty sealed handle class in the MovementEffects namespace.
 */
using System.Diagnostics;
using UnityEngine;
#pragma warning disable 219
#pragma warning disable 162
namespace MovementEffects {
    public sealed class CoroutineHandle {}
}
