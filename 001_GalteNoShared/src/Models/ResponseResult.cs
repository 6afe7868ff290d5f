/*
 * Wraps a value with a success flag and an error text. Success starts true, and any assignment to
 * ErrorMessage, even null, sets it to false.
 */
using System;
using System.Text.Json.Serialization;

namespace GalteNo.Shared.Models;

public sealed class ResponseResult<T>
{
    public bool Success { get; set; } = true;

    public T Data { get; set; }

    private string _errorMessage;

    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            _errorMessage = value;
            Success = false;
        }
    }

    /// <summary>
    /// Joins messages with Environment.NewLine, so adding "A" and then "B" gives "A", a newline,
    /// then "B".
    /// </summary>
    public void AddErrorMessage(string message)
    {
        if (string.IsNullOrEmpty(ErrorMessage))
        {
            ErrorMessage += message;
            return;
        }

        ErrorMessage = ErrorMessage + Environment.NewLine + message;
    }
}
