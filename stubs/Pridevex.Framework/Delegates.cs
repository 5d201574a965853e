// Stand-in for the outside library Pridevex.Framework: the generic procedure and function delegates
// (result type first) that the program wraps its actions in and runs through Delegate.DynamicInvoke.
namespace Pridevex.Framework
{
    public delegate void ProcedureCaller<T1, T2>(T1 arg1, T2 arg2);
    public delegate void ProcedureCaller<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
    public delegate void ProcedureCaller<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
    public delegate void ProcedureCaller<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9);
    public delegate void ProcedureCaller<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9, T10 arg10, T11 arg11, T12 arg12);

    public delegate TResult FunctionCaller<TResult, T1>(T1 arg1);
    public delegate TResult FunctionCaller<TResult, T1, T2>(T1 arg1, T2 arg2);
    public delegate TResult FunctionCaller<TResult, T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
    public delegate TResult FunctionCaller<TResult, T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}
