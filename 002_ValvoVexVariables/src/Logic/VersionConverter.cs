/*
 * Joins the given numbers with dots, skipping null and negative values; for example, (1, null, 3,
 * -1) gives "1.3".
 */
namespace ValvoVex.Variables.Logic
{
    public static class VersionConverter
    {
        public static string GetVersion(params int?[] numbers)
        {
            var parts = new List<int>();
            foreach (var number in numbers)
            {
                if (number.HasValue && number > -1)
                    parts.Add(number.Value);
            }

            return string.Join('.', parts);
        }
    }
}
