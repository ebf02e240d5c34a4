/// <summary>
/// Callback with no parameters.
/// </summary>
public delegate void Callback();

/// <summary>
/// Callback with one object parameter.
/// </summary>
public delegate void Callback<T>(T arg1);

/// <summary>
/// Callback with two parameters.
/// </summary>
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>
/// Callback with three parameters.
/// </summary>
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
