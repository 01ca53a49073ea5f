/*
 * Base class for one race status. It keeps the manager and the status to move to next. Subclasses
 * override Enter (given the previous status), Leave (given the upcoming one) and Update.
 */
using UnityEngine;

public class RaceStatusItem {

	protected RaceManager mgr;
	protected RaceStatus next;

	public RaceStatusItem (RaceManager mgr, RaceStatus next)
	{
		this.mgr = mgr;
		this.next = next;
	}

	protected void MoveStatusNext ()
	{
		this.mgr.SwitchStatus (next);
	}

	public virtual void Enter (RaceStatus f)
	{
	}

	public virtual void Leave (RaceStatus to)
	{
	}

	public virtual void Update ()
	{
	}
}
