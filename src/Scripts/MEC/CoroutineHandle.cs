using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
#pragma warning disable 219
#pragma warning disable 162
namespace MovementEffects {
    public sealed class CoroutineHandle {}
}
