/*
 * Shows a dialog filled from one scheduler appointment and writes the edited subject, start and
 * end back into that same object. It writes only when OK is pressed and the end is not before the
 * start. The layout comes from DialogLayout.Build, with OK and Cancel at the bottom.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;

namespace RalvaLio
{
    //====================================================================================
    // Edits an appointment's subject, start and end; OK writes them back.
    //====================================================================================
    public class CustomAppointmentForm1 : XtraForm
    {
        private readonly Appointment m_Appointment;
        private readonly TextEdit m_Subject = new TextEdit();
        private readonly DateTimePicker m_Start = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy HH:mm" };
        private readonly DateTimePicker m_End = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy HH:mm" };

        public CustomAppointmentForm1(SchedulerControl control, Appointment apt, bool openRecurrenceForm)
        {
            m_Appointment = apt;
            m_Subject.Text = apt.Subject;
            m_Start.Value = apt.Start;
            m_End.Value = apt.End;
            SimpleButton ok = new SimpleButton { Text = "OK" };
            ok.Click += (s, e) =>
            {
                // An end equal to the start is accepted. Only a strictly earlier end is refused,
                // and the return keeps the form open with the appointment unchanged.
                if (m_End.Value < m_Start.Value)
                {
                    MessageBox.Show("The end must not be before the start", "Appointment", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The appointment is changed in place. Cancel closes through its own DialogResult
                // and never reaches here, so nothing is written.
                m_Appointment.Subject = m_Subject.Text;
                m_Appointment.Start = m_Start.Value;
                m_Appointment.End = m_End.Value;
                DialogResult = DialogResult.OK;
            };
            // The rows alternate label and editor. Cancel is added first, so in the right-to-left
            // bar it sits rightmost with OK to its left.
            DialogLayout.Build(this, "Appointment", null, new object[] { "Subject", m_Subject, "Start", m_Start, "End", m_End },
                DialogLayout.Button("Cancel", DialogResult.Cancel), ok);
        }
    }
}
