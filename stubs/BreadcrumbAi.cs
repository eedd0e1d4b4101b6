// Stand-in for the bought breadcrumb AI package: only the AI component's Health, which the game's
// scripts read and lower.
namespace BreadcrumbAi
{
	public class Ai : UnityEngine.MonoBehaviour
	{
		public float Health;
	}
}
