using UnityEngine;

namespace Alrenix.Framework.Events
{
	public class EventData : ScriptableObject
	{
	}
}
