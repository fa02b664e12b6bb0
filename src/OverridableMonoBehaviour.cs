/*
 * Registers with UpdateManager on Awake, so subclasses that override Awake must call base to stay
 * registered.
 */
using UnityEngine;

public class OverridableMonoBehaviour : MonoBehaviour {
    protected virtual void Awake() {
        UpdateManager.AddItem(this);
    }
    public virtual void UpdateMe() { }
    public virtual void FixedUpdateMe() { }
    public virtual void LateUpdateMe() { }
}
