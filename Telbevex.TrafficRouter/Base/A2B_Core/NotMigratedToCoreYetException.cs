/*
 * Exception carrying no message or data of its own; only a parameterless constructor is declared.
 */
using System;

namespace Telbevex.TrafficRouter.Base.A2B_Core;

public class NotMigratedToCoreYetException : Exception
{
    public NotMigratedToCoreYetException()
    {
        
    }
}
