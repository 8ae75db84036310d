/*
 * Returns whether an Animator declares a parameter whose name matches exactly, checking its
 * parameters one by one.
 */
using UnityEngine;

public static class Utilities
{
	public static bool HasParameter(Animator animator, string paramName)
    {
        foreach (AnimatorControllerParameter param in animator.parameters)
        {
            if (param.name == paramName)
                return true;
        }
        return false;
    }
}
