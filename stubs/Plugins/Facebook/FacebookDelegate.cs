// Stands for the Facebook SDK's Facebook.FacebookDelegate: the callback of a call, with its result.
namespace Facebook {
	public delegate void FacebookDelegate(FBResult result);
}
