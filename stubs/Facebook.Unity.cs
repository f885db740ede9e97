// Stand-in for the Facebook SDK: src/ imports the namespace and calls nothing in it.
namespace Facebook.Unity
{
}
