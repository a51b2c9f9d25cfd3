/*
 * Immutable name-and-payload pair, built only through GetState because both setters are private.
 */
namespace WeldeRo.Services.Models
{
    public class DataState1
    {
        public string DataObjectName { get; private set; }
        public string DataObject { get; private set; }

        /// <summary>
        /// Stores both strings exactly as given, null included.
        /// </summary>
        public static DataState1 GetState(string dataObjectName, string data)
        {
            return new DataState1
            {
                DataObjectName = dataObjectName,
                DataObject = data
            };
        }
    }
}
