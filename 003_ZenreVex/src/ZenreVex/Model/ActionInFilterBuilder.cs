/*
 * Fluent builder for one ActionInFilter. It holds a single action object, and each property getter
 * or method changes one aspect of it and returns the same builder, so calls can be chained. The
 * action-type properties overwrite Type, so in a chain such as Raise.Call the last one read wins;
 * Player and Villain overwrite IsPlayersAction in the same way. Build hands back the held object
 * itself, so changes made through the builder after Build also show up on the returned action.
 */
using System;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    public class ActionInFilterBuilder
    {
        private ActionInFilter action;
        /// <summary>
        /// Reading this property has a side effect: it marks the action as not the player's own.
        /// </summary>
        public ActionInFilterBuilder Villain
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.action.IsPlayersAction = false;
                return this;
            }
        }

        public ActionInFilterBuilder Player
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.action.IsPlayersAction = true;
                return this;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ActionInFilterBuilder With(ActionParameters par, double value)
        {
            // AddOrSet keeps one value per parameter, so calling With twice for the same par
            // leaves the second value.
            this.action.Pars.AddOrSet(par, value);
            return this;
        }

        /// <summary>
        /// This getter changes state; for example, a chain like Bet.Raise ends with Type set to
        /// Raise.
        /// </summary>
        public ActionInFilterBuilder Raise
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.action.Type = ActionTypes.Raise;
                return this;
            }
        }

        public ActionInFilterBuilder Call
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.action.Type = ActionTypes.Call;
                return this;
            }
        }

        public ActionInFilterBuilder Fold
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.action.Type = ActionTypes.Fold;
                return this;
            }
        }

        public ActionInFilterBuilder Bet
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.action.Type = ActionTypes.Bet;
                return this;
            }
        }

        public ActionInFilterBuilder Check
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                this.action.Type = ActionTypes.Check;
                return this;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ActionInFilterBuilder PlayerId(int id)
        {
            // Stores the id as given, with no lookup or check.
            this.action.PlayerId = id;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ActionInFilter Build()
        {
            return this.action;
        }
    }
}
