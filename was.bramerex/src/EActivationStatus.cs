/*
 * Three activation outcomes: newly succeeded, newly failed, already active.
 */
namespace was.bramerex{
	public enum	EActivationStatus	{
		NEW_ACTIVATED_OK	=	0x00,
		NEW_ACTIVATED_FAIL	=	0x01,
		ALLREADY_ACTIVATED	=	0x02
	}
}
