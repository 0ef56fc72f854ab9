/*
 * Base for video ad providers: subclasses implement ShowVideo and HasVideo and invoke the Success
 * or Fail callbacks held here.
 */
using System;

public abstract class AbstractAdsVideo
{
	private Action fail;
	private Action success;

	public abstract void ShowVideo();
    public abstract bool HasVideo();

    public Action Fail
    {
        get { return fail; }
        set { fail = value; }
    }

    public Action Success
    {
        get { return success; }
        set { success = value; }
    }
}
