/*
 * Kinds of user data, backed by int; Portfolio is 1, so the default value 0 names no member.
 */
namespace DataModel
{
    public enum UserDataType : int
    {
        Portfolio = 1,
    }
}
