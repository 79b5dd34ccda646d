/*
 * A read-only description of an app market: its app url, app id and name.
 */
namespace RallaTo.Services.Markets
{
    public interface IMarket
    {
        string appUrl { get; }
        string appId { get; }
        string name { get; }
    }
}
