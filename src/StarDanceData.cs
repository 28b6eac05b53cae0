/*
 * Holds one DateTime, BeginTime, which is DateTime.MinValue until it is set.
 */
using System;

public class StarDanceData
{
    public DateTime BeginTime;
}
