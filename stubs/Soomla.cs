// Stand-in for the Soomla store plug-in: MenuCamera names its namespace and calls nothing in it.
namespace Soomla.Store { }
