/*
 * Declares a notification helper class that has no members.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NORTENO.Domain;
using NORTENO.Domain.Enums;

namespace NORTENO.Helper.Notification
{
    public class NotificationHelper
    {

    }
}
