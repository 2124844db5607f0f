/*
 * Extension helpers that convert between int and nullable-int lists and look up an
 * ActivityStateForAppScope in a list by short name, index or contained state; each lookup is a
 * linear scan that returns the first match, or null on a null list or when nothing matches.
 */
using Telbevex.Base.Objects;
using System;
using System.Collections.Generic;

namespace Telbevex.Base
{
    public static class Extensions
    {

        public static List<int> ToIntList(this IList<int?> input)
        {
            // Null entries are dropped, so [1, null, 3] gives [1, 3]; a null list gives null
            // rather than an empty list.
            if (input == null)
                return (null);

            var output = new List<int>();
            foreach (int? value in input)
            {
                if (value != null)
                    output.Add((int)value);
            }
            return (output);
        }

        public static List<int?> ToNullableIntList(this List<int> input)
        {
            if (input == null) 
                return (null);

            var output = new List<int?>();
            foreach(int value in input)
                output.Add((int?)value);

            return (output);
        }


        public static ActivityStateForAppScope GetScopeForShortName (this List<ActivityStateForAppScope> scopes, string short_name)
        {
            if (scopes == null) return (null);
            foreach(var scope in (scopes))
            {
                if (scope.short_name == short_name) return (scope);
            }
            return (null);
        }

        public static ActivityStateForAppScope GetScopeForIndex(this List<ActivityStateForAppScope> scopes, int index)
        {
            if (scopes == null) return (null);
            foreach (var scope in (scopes))
            {
                if (scope.index == index) return (scope);
            }
            return (null);
        }

        public static ActivityStateForAppScope GetScopeForState(this List<ActivityStateForAppScope> scopes, ActivityInstance.State state)
        {
            if (scopes == null) return (null);
            // NoInstance never maps to a scope, even if some scope's included_states holds its
            // number.
            if (state == ActivityInstance.State.NoInstance) return (null);

            foreach (var scope in (scopes))
            {
                if (scope.included_states.Contains((int)state)) return (scope);
            }
            return (null);
        }
    }
}
