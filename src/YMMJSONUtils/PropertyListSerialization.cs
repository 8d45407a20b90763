/*
 * Kinds of JSON values, and whether floating-point numbers use double or single precision.
 */
using System;

namespace YMMJSONUtils
{
    public enum JObjectKind{
        Object,
        Array,
        String,
        Number,
        Boolean,
        Null
    }

    public enum FloatSize{
        Double,
        Single,
    }
}
