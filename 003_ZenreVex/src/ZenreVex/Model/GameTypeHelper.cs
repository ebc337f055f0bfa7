using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Model
{
    public class GameTypeHelper
    {
        /// <summary>
        /// Return null if hand not macth to any game type
        /// </summary>
        public static GameTypeOption GetGameTypeOption(Hand hand)
        {
            // An empty match list falls through the loop in GetHandTypeWithMaxParents, and that is
            // where the null comes from.
            return GetHandTypeWithMaxParents(ConfigGameTypes.I.GameTypes.Where(x => x.GameType.Hits(hand)).ToList());
        }

        /// <summary>
        /// Throw InvalidOperationException if hand not macth to any game type
        /// </summary>
        public static GameTypeOption GetGameTypeOptionOrThrow(Hand hand)
        {
            var gameTypes = ConfigGameTypes.I.GameTypes.Where(x => x.GameType.Hits(hand)).ToList();
            if (gameTypes.Count == 0)
            {
                throw new System.InvalidOperationException("Can't find game type for given hand #" + hand.GameNumber);
            }
            return GetHandTypeWithMaxParents(gameTypes);
        }

        /// <summary>
        /// Если под указанный тип раздачи подходит несколько вариантов (2 варианта: Short и Short-Cap например),
        /// то возвращаем тот, в котором больше родителей - по жизненной логике
        ///
        /// Если что-то пошло не так - такого быть не должно, чего-то не учли, то тогда возвращает первый вариант
        /// </summary>
        public static GameTypeOption GetHandTypeWithMaxParents(List<GameTypeOption> handTypes)
        {
            // A single match is returned without counting parents. An empty list skips the loop
            // and returns null.
            if (handTypes.Count == 1)
            {
                return handTypes[0];
            }

            // Starting at -1 lets the first option win even with zero parents. The strict
            // comparison below keeps the earlier option, in config order, on ties.
            var maxParentsCount = -1;
            GameTypeOption result = null;

            foreach (var hitedHandType in handTypes)
            {
                // квадры - тоже и трипсет и пара, поэтому подсчитываем количество родителей
                // тот тип под который подошло больше всего, тот нам и нужно вернуть
                var parentsCount = handTypes.NotEqual(hitedHandType).Count(x => hitedHandType.GameType.IsSubtypeOf(x.GameType));

                if (maxParentsCount < parentsCount)
                {
                    maxParentsCount = parentsCount;
                    result = hitedHandType;
                }
            }
            return result;
        }
    }
}
