using System;
using garnobex;

namespace pritatra_trajectory
{
	/// <summary>
	/// The head's moves for the pendant. An unmanaged struct without fields: SubconsoleCtrl keeps
	/// one in AllocHGlobal memory and calls it through a pointer.
	/// </summary>
	public struct TrajectoryCtrl
	{
		/// <summary>
		/// Point-to-point move of the head to x, y, z, sent to the table as an MDI line on the
		/// registry's port, as MDIMode sends its moves.
		/// </summary>
		public void PtpTrajectory(double x, double y, double z)
		{
			new Rs232_AMC().MDICommand('m', string.Format("G0 X{0:0.000} Y{1:0.000} Z{2:0.000}", x, y, z));
		}
	}
}
