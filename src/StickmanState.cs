// FREE is the waiting state that ChangeState(FREE) sets; GameplayController reads it as IDLE and
// PlayerController as START.
public enum StickmanState
{
	None,
	FREE,
	PREPARE,
	FLYING,
	TUCKING,
	DONEJUMP,
	IDLE = FREE,
	START = FREE
}
