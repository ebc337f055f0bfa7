/*
 * Import-layer contracts. Worker observers get a preview call and an actual call for both start
 * and stop, plus completion; an enumeration variant adds a per-item callback. Stat-building and
 * light-import observers extend these. Providers supply unbuilt hands, the last hands per player
 * or per table, and a light save that collects hands in a cache.
 */
using System;
using System.Collections.Generic;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Database;
using ZenreVex.Import.Entities;
using ZenreVex.DataModel;
using ZenreVex.Common;
using ZenreVex.Hud;
using Common;
using ZenreVex.DataView;


#pragma warning disable 1591
namespace ZenreVex.Import
{
    public interface IHandProcessedObserver
    {
        void OnHandProcessed(Hand hand);
    }

    /// <summary>
    /// Builds on the enumeration observer for Hand, so implementers get OnItemHandled for each
    /// hand. They also get the players-cache save notifications and a callback for hands that hit
    /// an error.
    /// </summary>
    public interface IBuildStatsWorkerObserver :
        IEnumerationWorkerObserver<ZenreVex.ParseAndProcess.Hand>
    {
        void OnPreviewSavePlayersCache();
        void OnPlayersCacheSaved();
        void OnErrorInHand(Hand hand);
    }

    /// <summary>
    /// Counts and enumerations come in two overloads, for all unbuilt hands or with a minDatePlayed
    /// bound. MarkHandAsBuilt works by hand history id, and Flush is a separate call.
    /// </summary>
    public interface IUnbuiltHandsProvider
    {
        IEnumerable<HandHistoryFromDb> GetUnbuiltHands();
        IEnumerable<HandHistoryFromDb> GetUnbuiltHands(DateTime minDatePlayed);
        int GetUnbuiltHandsCount(DateTime minDatePlayed);
        int GetUnbuiltHandsCount();
        bool HasUnbuiltHands();
        void MarkHandAsBuilt(int hhId);
        void Flush();
        bool HasBuiltHands();
    }

    public interface IWorkerObserver
    {
        void OnPreviewStarted();
        void OnStarted();
        void OnPreviewStopped();
        void OnStopped();
        void OnCompleted();
    }

    /// <summary>
    /// T is contravariant, so an observer written for a base item type can be used where an
    /// observer of a more derived item type is expected.
    /// </summary>
    public interface IEnumerationWorkerObserver<in T> : IWorkerObserver
    {
        void OnItemHandled(T item);
    }

    public interface ILastHandsProvider
    {
        /// <summary>
        /// limit defaults to Int32.MaxValue, so calls that omit it set no practical cap. The second
        /// method is limited to hands where the cards are known.
        /// </summary>
        IEnumerable<Hand> GetLastHands(NicknameRoom player, Int32 limit = Int32.MaxValue);
        IEnumerable<Hand> GetLastHandsKnownCards(NicknameRoom player, Int32 limit = Int32.MaxValue);
    }


    /// <summary>
    /// Hands are passed in one at a time through AddHandToCache, and FlushCache is the separate
    /// call for the cached hands.
    /// </summary>
    public interface ISaveHandLightService
    {
        void AddHandToCache(HandLightParseResult hand);
        void FlushCache();
    }

    /// <summary>
    /// Adds per-hand outcomes for a light import: duplicate, error (given the raw hand history
    /// text) or imported, plus a callback when a whole file has been processed.
    /// </summary>
    public interface ILightImportObserver : IWorkerObserver
    {
        void OnDuplicate(HandLightParseResult handLight);
        void OnError(String hh);
        void OnHandImported(HandLightParseResult handLight);
        void OnFileProcessed(String filePath);
    }

    /// <summary>
    /// Works per table window handle. HasHandsOnTable answers yes or no, and GetLastHandsOnTable
    /// returns the hands as a list.
    /// </summary>
    public interface IHandsOnTableProvider
    {
        List<Hand> GetLastHandsOnTable(IntPtr tableHwnd);
        bool HasHandsOnTable(IntPtr tableHwnd);
    }
}
#pragma warning restore 1591
