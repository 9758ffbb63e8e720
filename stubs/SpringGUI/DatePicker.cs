// Plain stand-in for SpringGUI's DatePicker (a calendar control): it keeps the chosen date, today at first.
using System;
using UnityEngine;

namespace SpringGUI
{
    public class DatePicker : MonoBehaviour
    {
        public DateTime Date { get; set; } = DateTime.Today;

        public void onDateSelected(DateTime date) => Date = date;

        public DateTime GetDateTime() => Date;
    }
}
