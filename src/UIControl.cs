using UnityEngine;

/// <summary>
/// Has no behaviour; Start is empty.
/// </summary>
public class UIControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
