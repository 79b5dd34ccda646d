/*
 * An internal contract for an object that shows a RateAppAlert.
 */
namespace RallaTo.Services.AppRating
{
    interface IRateAlertImpl
    {
        void show(RateAppAlert alert);
    }
}
