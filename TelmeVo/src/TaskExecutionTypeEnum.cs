/*
 * Explicit values User 0 and System 1; unset fields read as User.
 */
namespace TelmeVo
{
    public enum TaskExecutionTypeEnum
    {
        User = 0,
        System = 1
    }
}
