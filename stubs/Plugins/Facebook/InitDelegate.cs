// Stands for the Facebook SDK's Facebook.InitDelegate: the callback of FB.Init.
namespace Facebook {
	public delegate void InitDelegate();
}
