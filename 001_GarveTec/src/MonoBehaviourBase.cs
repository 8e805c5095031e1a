/*
 * Lets subclasses fetch a component by interface type, from themselves or from a given component.
 */
using UnityEngine;

public abstract class MonoBehaviourBase : MonoBehaviour {
    public I GetInterfaceComponent<I>( Component mb = null ) where I : class {
        mb = ( mb == null ? this : mb ) ;
        return mb.GetComponent( typeof( I ) ) as I ;
    }
}
