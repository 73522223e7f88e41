/*
 * Moves an integer stage through the sorted set of known stages and names stages for display. The
 * constructor adds MinStage to the dictionary keys so the sorted array is never empty and [^1]
 * always exists. ChangeStage picks StageUp, StageDown or StageMax by ConfirmType and leaves the
 * value unchanged for any other mode.
 */
using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Logic
{
    public sealed class StageNavigator
    {
        private readonly IReadOnlyDictionary<int, string> _stageNames;
        private readonly int[] _stages;

        public const int MinStage = -100000000;

        public StageNavigator(IReadOnlyDictionary<int, string> stageDictionary)
        {
            _stageNames = stageDictionary;
            _stages = _stageNames.Keys
                .Append(MinStage)
                .Distinct()
                .OrderBy(s => s)
                .ToArray();
        }

        public int StageUp(int current) => this.Next(current) ?? current;

        public int StageDown(int current) => this.Previous(current) ?? current;

        public int StageMax() => _stages[^1];

        public int ChangeStage(int current, ConfirmType mode) =>
            mode switch
            {
                ConfirmType.Release or ConfirmType.StageUp => StageUp(current),
                ConfirmType.StageDown => StageDown(current),
                ConfirmType.StageMax => StageMax(),
                _ => current
            };

        public string GetStageName(int? stage)
        {
            if (!stage.HasValue) return "Not Released";
            return _stageNames.TryGetValue(stage.Value, out var name) ? name : "Unknown Stage";
        }

        public int GetMaxStageInt()
        {
            return _stages[^1];
        }

        private int? Next(int current)
        {
            // At or above the highest stage the result stays at the highest; otherwise it is the
            // next larger stage. For example, with stages 10 and 20, Next(5) = 10 and Next(25) =
            // 20.
            if (current >= _stages[^1])
                return _stages[^1];

            return _stages
                .Where(s => s > current)
                .First();
        }

        private int? Previous(int current)
        {
            // Below initial stage - don't go lower than 0
            if (current <= 0)
                return current;

            // The largest smaller stage, clamped to 0. With stages 10 and 20, Previous(20) = 10,
            // while Previous(10) finds MinStage and returns 0.
            var previous = _stages
                .Where(s => s < current)
                .Last();

            return previous < 0 ? 0 : previous;
        }

        public Dictionary<int, string> GetStages()
        {
            // Only stages numbered 0 and above are returned.
            return _stageNames
                .Where(kv => kv.Key > -1)
                .ToDictionary(kv => kv.Key, kv => kv.Value);
        }
    }
}
