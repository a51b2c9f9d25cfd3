/*
 * Pairs a tile name with a selected-item value, without change notification.
 */
namespace WeldeRo.DataModels
{
    public class SupportModel
    {
        public string TileName { get; set; }

        public SupportPageSelectedItem selectedItem { get; set; }
    }
}
