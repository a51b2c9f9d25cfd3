namespace WeldeRo.DashBoard
{
    /// <summary>
    /// One entry of the hamburger menu or one home tile.
    /// </summary>
    public class NavigationItems
    {
        public string PageName { get; set; }
        public bool PageDisabled { get; set; }
        public HamburgerSelectedItem hamburgerSelectedItem { get; set; }
    }
}
