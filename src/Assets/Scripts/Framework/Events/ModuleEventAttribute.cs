/*
 * Property attribute that stores the event names given to its constructor and returns them
 * unchanged through EventNames.
 */
using UnityEngine;

public class ModuleEventAttribute : PropertyAttribute
{
	string[] eventNames;

	public ModuleEventAttribute (params string[] eventNames)
	{
		this.eventNames = eventNames;
	}

	public string[] EventNames
	{
		get { return eventNames; }
	}

}
