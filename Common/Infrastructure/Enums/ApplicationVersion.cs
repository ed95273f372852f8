/*
 * Names the two editions, Full and Express, that the host can run as.
 */
namespace Common.Infrastructure.Enums
{
    public enum ApplicationVersion
    {
        Full,
        Express
    }
}
