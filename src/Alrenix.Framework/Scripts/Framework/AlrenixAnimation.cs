/*
 * Base component whose five virtual animation entry points (forward, backwards, without delay, or
 * backwards with a new delay) do nothing until a subclass overrides them.
 */
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework.Utility;

namespace Alrenix.Framework
{
public class AlrenixAnimation : MonoBehaviour
{


    public virtual void DoAnimate()
    {

    }

    public virtual void DoAnimateBackwards()
    {

    }

    public virtual void DoAnimateWithoutDelay()
    {

    }

    public virtual void DoAnimateBackwardsWithoutDelay()
    {

    }

    public virtual void DoAnimateBackwardsWithNewDelay(float delay)
    {

    }
}
}
