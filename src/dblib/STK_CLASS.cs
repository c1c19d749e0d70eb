/*
 * Holds a class number and the message id looked up for it.
 */
namespace dblib
{
public class STK_CLASS
{
    public string MsgId;
    public string CLASS_NO;
}
}
