/*
 * Holds event name strings; Test_Msg's value equals its field name.
 */
namespace BlackHole.Global
{
    public class EventName
    {
        /// <summary>
        /// 测试消息
        /// </summary>
        public static string Test_Msg = "Test_Msg";
    }
}
