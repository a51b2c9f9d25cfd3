namespace WeldeRo.DashBoard
{
    /// <summary>
    /// Options displayed in the Hamburger menu
    /// </summary>
    public enum HamburgerSelectedItem
    {
        /// <summary>
        /// Numbered from 1, so default(HamburgerSelectedItem) is 0 and matches no menu option.
        /// </summary>
        Home = 1,
        Availability = 2,
        Calendar = 3,
        Help = 4, 
        My_Team = 5,
        Logout = 6,
        Send_Message = 7
    }
}
