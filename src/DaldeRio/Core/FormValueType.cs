/*
 * Form value types with implicit values, from String 0 through Null 7.
 */
namespace DaldeRio.Core
{
    public enum FormValueType
    {
        String,
        Number,
        Ulong,
        Long,
        Object,
        Array,
        Boolean,
        Null
    }
}
