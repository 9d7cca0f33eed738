/*
 * DelayTime seconds after Start, changes the root state machine to the named state path.
 */
using UnityEngine;

public class GameStateEnter : MonoBehaviour {

    public string Name;
    public float DelayTime;
	void Start () {
        Invoke("Enter", DelayTime);
	}
	
	// Update is called once per frame
    void Update()
    {
		
	}

    void Enter()
    {
        GameStateMediator.Instance.Root.ChangeState(Name);
    }
}
