/// <summary>
/// Lists when something is applied automatically: on start, on awake, or never.
/// </summary>
public enum AutoApplySchedule
{
    OnStart,
    OnAwake,
    Never
}
