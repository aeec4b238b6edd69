/// <summary>
/// Used-performance grades with explicit values from FAILURE 0 up to SUCCESS 3, and UNINITIALIZED
/// -1.
/// </summary>
public enum MissionComponentUsedPerformanceT {
    MSN_CMP_USED_PERF_UNINITIALIZED = -1,
    MSN_CMP_USED_PERF_FAILURE = 0,
    MSN_CMP_USED_PERF_MINOR_GLITCH = 1,
    MSN_CMP_USED_PERF_NEUTRAL = 2,
    MSN_CMP_USED_PERF_SUCCESS = 3
};
