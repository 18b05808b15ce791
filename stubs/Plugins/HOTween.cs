// Stand-in for the HOTween tweening plug-in: the scripts import its namespace and use nothing from it.
namespace Holoville.HOTween
{
	public static class HOTween { }
}
