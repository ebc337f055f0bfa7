using ZenreVex.Poker;

namespace ZenreVex.Import
{
    public class HandsCounterValueChangedArgs
    {
        public int CounterFilterId;
        /// <summary>
        /// Если проиходит импорт - NickName и Room не задан, так как нам нужен показатель по всему провайдеру.
        /// В случае добавлемния или удаления рук нас интересуют цифры конкретно по игроку в рассматриваемом руместе
        /// </summary>
        public NicknameRoom Player;
        public int NewHandsCount;
    }
}
