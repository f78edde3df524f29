/*
 * Lists three remote grab modes; an unset value defaults to Trigger.
 */
namespace GARRIREX {
    public enum RemoteGrabType {
        Trigger,
        Raycast,
        Spherecast
    }
}
