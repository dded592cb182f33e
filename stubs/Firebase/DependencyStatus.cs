// Stand-in for Firebase's DependencyStatus (Firebase Unity SDK).
namespace Firebase
{
    public enum DependencyStatus
    {
        UnavailableOther
    }
}
