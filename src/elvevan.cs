using UnityEngine;

public class elvevan : MonoBehaviour {
    private Animator ani;

    // Use this for initialization
    void Start()
    {
        ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update () {
		// GetKeyDown is true only on the frame Q goes down, so holding Q jumps once.
		if(Input.GetKeyDown(KeyCode.Q))
        {
            ani.SetTrigger("jump");
        }
	}
}
