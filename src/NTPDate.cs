/*
 * Estimates server time by adding, to the current UTC time, the offset between the server and
 * local clocks captured at the last Refresh; both start equal, giving zero offset.
 */
using Client.Data;

public static class NTPDate {
    private static MongoDate serverTime = MongoDate.NowUTC;
    private static MongoDate localTime = MongoDate.NowUTC;

    public static MongoDate Now {
        get { return MongoDate.NowUTC + (serverTime - localTime); }
    }

    public static void Refresh(MongoDate requestStartTime, MongoDate requestServerTime) {
        localTime = MongoDate.NowUTC;
        serverTime = requestServerTime;
    }
}
