/*
 * Base for a state driven by a GameState manager. Enter activates the state and stamps its entry
 * time, and Leave deactivates it. Update forwards to the OnUpdate hook only while Active.
 */
using UnityEngine;

public class GameStateAction : MonoBehaviour
{
	public bool Active;
	
	public GameState Manager { get; set; }
	public float EnterTime { get; private set; }
	
	protected virtual void Update()
	{
		if (!Active) return;
		OnUpdate();
	}
	
	/// <summary>
	/// Called once per frame.
	/// </summary>
	protected virtual void OnUpdate()
	{
	}
	
	public virtual void Enter()
	{
		Active = true;
		// Records the entry moment for elapsed-time checks against Time.time.
		EnterTime = Time.time;
		OnEnter();
	}
	
	protected virtual void OnEnter()
	{
	}
	
	public virtual void Leave()
	{
		Active = false;
		OnLeave();
	}
	
	protected virtual void OnLeave()
	{
	}
	
	public virtual void Reset()
	{
		OnReset();
	}
	
	protected virtual void OnReset()
	{
	}
}
