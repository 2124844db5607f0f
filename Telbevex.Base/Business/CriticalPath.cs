namespace Telbevex.Base.Business;

/// <summary>
/// Forward/backward CPM calculation for the WP schedule.
/// Pure computation — no DB access. Works on working days (Mon–Fri).
/// </summary>
public static class CriticalPath
{
    // ── Input / Output models ─────────────────────────────────────────────────

    public enum DependencyType { FinishToStart = 1, StartToStart = 2, FinishToFinish = 3, StartToFinish = 4 }

    /// <summary>
    /// PlannedStart is used only for work packages with no predecessors. Durations are rounded to
    /// whole working days, and negative durations count as zero.
    /// </summary>
    public record WPScheduleInput(int Id, DateTime? PlannedStart, double PlannedDurationDays);
    public record DependencyInput(int PredecessorId, int SuccessorId, DependencyType Type, int LagDays);

    public record WPScheduleResult(
        int Id,
        DateTime EarliestStart,
        DateTime EarliestFinish,
        DateTime LatestStart,
        DateTime LatestFinish,
        double FloatDays,
        bool IsCritical);

    public class CriticalPathResult
    {
        public List<WPScheduleResult> Schedule { get; init; } = new();
        public List<int> CriticalPathIds { get; init; } = new();
        public bool HasCycle { get; init; }
        public string? Error { get; init; }
    }

    // ── Public entry point ────────────────────────────────────────────────────

    public static CriticalPathResult Calculate(List<WPScheduleInput> workPackages, List<DependencyInput> dependencies)
    {
        // Empty or null input returns an error with an empty schedule, not a cycle.
        if (workPackages == null || workPackages.Count == 0)
            return new CriticalPathResult { Error = "No work packages provided." };

        dependencies ??= new List<DependencyInput>();

        // Index for fast lookup
        var byId = new Dictionary<int, WPScheduleInput>();
        // A repeated Id keeps the last entry here but counts twice in workPackages.Count, so the
        // topological check below reports it as a cycle.
        foreach (var wp in workPackages) byId[wp.Id] = wp;

        // Build predecessor/successor adjacency lists
        var predecessors = new Dictionary<int, List<DependencyInput>>(); // WP → its predecessors
        var successors   = new Dictionary<int, List<DependencyInput>>(); // WP → its successors
        foreach (var wp in workPackages)
        {
            predecessors[wp.Id] = new List<DependencyInput>();
            successors[wp.Id]   = new List<DependencyInput>();
        }
        foreach (var dep in dependencies)
        {
            // Dependencies that name an unknown work package are dropped silently.
            if (!byId.ContainsKey(dep.PredecessorId) || !byId.ContainsKey(dep.SuccessorId))
                continue;
            predecessors[dep.SuccessorId].Add(dep);
            successors[dep.PredecessorId].Add(dep);
        }

        // Topological sort (Kahn's algorithm) — also detects cycles
        var inDegree = new Dictionary<int, int>();
        foreach (var wp in workPackages)
            inDegree[wp.Id] = predecessors[wp.Id].Count;

        var queue = new Queue<int>();
        foreach (var kv in inDegree)
            if (kv.Value == 0) queue.Enqueue(kv.Key);

        var topoOrder = new List<int>();
        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            topoOrder.Add(current);
            foreach (var dep in successors[current])
            {
                inDegree[dep.SuccessorId]--;
                if (inDegree[dep.SuccessorId] == 0)
                    queue.Enqueue(dep.SuccessorId);
            }
        }

        // Work packages on or downstream of a cycle never reach in-degree zero, so the order comes
        // up short.
        if (topoOrder.Count != workPackages.Count)
            return new CriticalPathResult { HasCycle = true, Error = "Dependency cycle detected." };

        // ── Forward pass ──────────────────────────────────────────────────────
        // ES = own planned start for roots, otherwise max(predecessor constraints)
        // EF = ES + duration

        // Project start anchors the earliest date
        DateTime projectStart = DateTime.MaxValue;
        // The earliest planned start anchors roots that have none. If no package has one, today is
        // used.
        foreach (var wp in workPackages)
            if (wp.PlannedStart.HasValue && wp.PlannedStart.Value < projectStart)
                projectStart = wp.PlannedStart.Value;
        if (projectStart == DateTime.MaxValue)
            projectStart = DateTime.Today; // fallback

        var ES = new Dictionary<int, DateTime>();
        var EF = new Dictionary<int, DateTime>();

        foreach (var id in topoOrder)
        {
            var wp = byId[id];
            DateTime earliestStart;

            if (predecessors[id].Count == 0)
            {
                // Root node: starts at its planned start or project start
                earliestStart = wp.PlannedStart ?? projectStart;
                earliestStart = EnsureWorkingDay(earliestStart);
            }
            else
            {
                // Non-root: driven entirely by predecessor constraints
                earliestStart = DateTime.MinValue;
                foreach (var dep in predecessors[id])
                {
                    // Holds the predecessor's ES, which is passed as predES.
                    var predEF = ES[dep.PredecessorId]; // we store ES/EF per node
                    var predEFend = EF[dep.PredecessorId];
                    var constrained = GetForwardConstraint(predEF, predEFend, dep.Type, dep.LagDays);
                    // FF and SF constrain the successor's finish, so the duration is taken back
                    // off. For example, a predecessor EF of Wednesday with FF lag 0 and a duration
                    // of 2 gives an ES of Monday.
                    if (dep.Type == DependencyType.FinishToFinish || dep.Type == DependencyType.StartToFinish)
                        constrained = SubtractWorkingDays(constrained, Math.Max(wp.PlannedDurationDays, 0));
                    if (constrained > earliestStart) earliestStart = constrained;
                }
                // A non-root's own PlannedStart is ignored. The latest constraint wins, and a
                // weekend date then rolls to Monday.
                earliestStart = EnsureWorkingDay(earliestStart);
            }

            ES[id] = earliestStart;
            // EF is the day after the last worked day. An ES of Monday with duration 1 gives an EF
            // of Tuesday, so FS lag 0 starts the successor on Tuesday.
            EF[id] = AddWorkingDays(earliestStart, Math.Max(wp.PlannedDurationDays, 0));
        }

        // ── Backward pass ─────────────────────────────────────────────────────
        // LF = min(successor constraints) or project end
        // LS = LF - duration

        var LS = new Dictionary<int, DateTime>();
        var LF = new Dictionary<int, DateTime>();

        // Project end = max(EF) across all WPs
        DateTime projectEnd = DateTime.MinValue;
        // Every terminal package gets LF = projectEnd, so shorter terminal branches show float.
        foreach (var kv in EF) if (kv.Value > projectEnd) projectEnd = kv.Value;

        for (int i = topoOrder.Count - 1; i >= 0; i--)
        {
            int id = topoOrder[i];
            var wp = byId[id];
            DateTime latestFinish;

            if (successors[id].Count == 0)
            {
                // Terminal node: finishes at project end
                latestFinish = projectEnd;
            }
            else
            {
                latestFinish = DateTime.MaxValue;
                foreach (var dep in successors[id])
                {
                    var succLS = LS[dep.SuccessorId];
                    var succLF = LF[dep.SuccessorId];
                    var constrained = GetBackwardConstraint(succLS, succLF, dep.Type, dep.LagDays);
                    // SS and SF constrain the predecessor's start, so the duration is added back
                    // to get a finish.
                    if (dep.Type == DependencyType.StartToStart || dep.Type == DependencyType.StartToFinish)
                        constrained = AddWorkingDays(constrained, Math.Max(wp.PlannedDurationDays, 0));
                    if (constrained < latestFinish) latestFinish = constrained;
                }
            }

            LF[id] = latestFinish;
            LS[id] = SubtractWorkingDays(latestFinish, Math.Max(wp.PlannedDurationDays, 0));
        }

        // ── Build results ─────────────────────────────────────────────────────
        var results = new List<WPScheduleResult>();
        var criticalIds = new List<int>();

        foreach (var id in topoOrder)
        {
            // An LS earlier than ES counts as 0, so negative float is reported as zero and marked
            // critical.
            double floatDays = CountWorkingDaysBetween(ES[id], LS[id]);
            bool isCritical = floatDays < 0.5; // within half a working day of zero float

            var result = new WPScheduleResult(id, ES[id], EF[id], LS[id], LF[id], floatDays, isCritical);
            results.Add(result);
            if (isCritical) criticalIds.Add(id);
        }

        return new CriticalPathResult { Schedule = results, CriticalPathIds = criticalIds };
    }

    // ── Constraint helpers ────────────────────────────────────────────────────

    /// <summary>
    /// Returns the earliest allowed date for the successor based on the forward constraint type.
    /// </summary>
    private static DateTime GetForwardConstraint(DateTime predES, DateTime predEF, DependencyType type, int lagDays)
    {
        return type switch
        {
            DependencyType.FinishToStart  => AddWorkingDays(predEF, lagDays),
            DependencyType.StartToStart   => AddWorkingDays(predES, lagDays),
            DependencyType.FinishToFinish => AddWorkingDays(predEF, lagDays), // successor EF constraint → ES
            DependencyType.StartToFinish  => AddWorkingDays(predES, lagDays), // successor EF constraint → ES
            _                             => predEF
        };
    }

    /// <summary>
    /// Returns the latest allowed finish for the predecessor based on the backward constraint type.
    /// For FS/SS, need successor LS to derive predecessor LF ≤ succLS - lag.
    /// For FF/SF, need successor LF to derive predecessor LF ≤ succLF - lag.
    /// </summary>
    private static DateTime GetBackwardConstraint(DateTime succLS, DateTime succLF, DependencyType type, int lagDays)
    {
        return type switch
        {
            DependencyType.FinishToStart  => SubtractWorkingDays(succLS, lagDays), // pred LF + lag ≤ succ LS
            DependencyType.StartToStart   => SubtractWorkingDays(succLS, lagDays), // pred LS + lag ≤ succ LS → pred LF = predLS + dur
            DependencyType.FinishToFinish => SubtractWorkingDays(succLF, lagDays), // pred LF ≤ succ LF - lag
            DependencyType.StartToFinish  => SubtractWorkingDays(succLF, lagDays), // pred LS + lag ≤ succ LF
            _                             => succLS
        };
    }

    // ── Working-day arithmetic ────────────────────────────────────────────────

    public static DateTime AddWorkingDays(DateTime start, double durationDays)
    {
        if (durationDays < 0) return SubtractWorkingDays(start, -durationDays);
        // Rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4. The start day itself is never
        // counted: Friday plus 1 gives Monday.
        int days = (int)Math.Round(durationDays);
        if (days == 0) return start;
        var result = start;
        int added = 0;
        while (added < days)
        {
            result = result.AddDays(1);
            if (IsWorkingDay(result)) added++;
        }
        return result;
    }

    public static DateTime SubtractWorkingDays(DateTime start, double durationDays)
    {
        int days = (int)Math.Round(durationDays);
        // Zero or negative amounts return start unchanged. Monday minus 1 gives Friday.
        if (days <= 0) return start;
        var result = start;
        int subtracted = 0;
        while (subtracted < days)
        {
            result = result.AddDays(-1);
            if (IsWorkingDay(result)) subtracted++;
        }
        return result;
    }

    /// <summary>Returns the number of working days between two dates (exclusive of end date).</summary>
    public static double CountWorkingDaysBetween(DateTime start, DateTime end)
    {
        // Counts the days after start up to and including end, so Friday to the next Monday gives
        // 1.
        if (start >= end) return 0;
        int count = 0;
        var d = start;
        while (d < end)
        {
            d = d.AddDays(1);
            if (IsWorkingDay(d)) count++;
        }
        return count;
    }

    public static bool IsWorkingDay(DateTime date) =>
        date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday;

    public static DateTime EnsureWorkingDay(DateTime date)
    {
        // Saturday and Sunday both move forward to Monday, and the time of day is kept.
        while (!IsWorkingDay(date))
            date = date.AddDays(1);
        return date;
    }
}
