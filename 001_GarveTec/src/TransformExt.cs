/*
 * Tells whether a transform is hi itself or lies beneath it, by walking up its parents
 * recursively.
 */
using UnityEngine;

public static class TransformExt
{
    public static bool BeToHi( this Transform sub , Transform hi )
    {
        if ( sub == null )
        {
            return false ;
        }

        if ( sub == hi )
        {
            return true ;
        }


        return BeToHi( sub.transform.parent , hi ) ;
    }
}
