using System.Collections.Generic;
using ViewModelSupport;

namespace App.Imaging
{
    /// <summary>
    /// The user info dialog's own copy of the signed-in user, with the picture and the machines.
    /// </summary>
    public class ImageViewModel : ViewModelBase
    {
        public string UserId { get; set; }

        public string UserName { get; set; }

        public string NickName { get; set; }

        public string Email { get; set; }

        public string TelPhone { get; set; }

        public string AvatarUrl { get; set; }

        public string Signature { get; set; }

        public List<MachineDto> Machines { get; set; }
    }
}
