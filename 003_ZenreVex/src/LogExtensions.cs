/*
 * Sends structured data to a SmartInspect Session. LogObject walks an object's public properties
 * and fields by reflection, filters them through optional predicates and logs the name-value pairs
 * as one Object entry. LogObjectByAttrtibutes builds those predicates from attribute types, and
 * LogMultiEntityDictionary renders id lists as names.
 */
using Gurock.SmartInspect;
using ZenreVex.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.ParseAndProcess;
using NT = Gurock.SmartInspect.NameTranslator;
using VLVC = Gurock.SmartInspect.ValueListViewerContext;

namespace ZenreVex.Common
    {
    public static class LogExtensions
        {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogMultiEntityDictionary<T>(this Session logSession,
            string title, Dictionary<T, List<int>> dic, Level level)
            {
            // Each id list becomes text by resolving every id as a Filter, whatever T is, and
            // passing each Name followed by a newline to AggregateToStr.
            logSession.LogDictionary(level, title, dic.ToDictionary(kv => kv.Key, kv => kv.Value
            .AggregateToStr(x => MultyEntityExtensions.GetEntity<Filter>(x).Name + "\n"))
            );
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogHandInitialDisplayData(this Session logSession, ZenreVex.ParseAndProcess.Hand hand,
            Level level = Level.Verbose)
            {
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogObjectByAttrtibutes<T>(this Session ses, string title, T obj,
            params Type[] attributesToLog)
            {
            // A member is kept when one of its attributes has an exact type listed in
            // attributesToLog, so subclasses of a listed attribute do not match. If
            // NameTranslateAttribute is itself among the listed types, the second condition is
            // false for every member and no member passes.
            ses.LogObject(title, obj, 
                x => x.GetCustomAttributes().Any(y => attributesToLog.Contains(y.GetType()) &&
                !(attributesToLog.Contains(typeof(NT.NameTranslateAttribute)))),
                x => x.GetCustomAttributes().Any(y => attributesToLog.Contains(y.GetType()) &&
                !(attributesToLog.Contains(typeof(NT.NameTranslateAttribute))))
                );
            }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogObject<T>(this Session ses, string title, T obj,
            Func<PropertyInfo, bool> toLogProperty, Func<FieldInfo, bool> toLogField)
            {
            var vlwv = new VLVC();

            // Reflection uses typeof(T), the static type argument, and not obj's runtime type, so
            // members declared only on a derived class are skipped. A null predicate includes
            // every member.
            foreach (PropertyInfo pi in typeof(T).GetProperties())
                {
                if (toLogProperty != null && !toLogProperty(pi))
                    continue;

                vlwv.AppendKeyValue(pi.Name, pi.GetValue(obj));
                }
            // Fields are appended after all properties, so they appear in that order in the entry.
            foreach (FieldInfo fi in typeof(T).GetFields())
                {
                if (toLogField != null && !toLogField(fi))
                    continue;

                vlwv.AppendKeyValue(fi.Name, fi.GetValue(obj));
                }

            ses.LogCustomContext(title, LogEntryType.Object, vlwv);
            }
        }
    }
