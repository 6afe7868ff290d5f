/*
 * Two-way mapping between room/reservation DTOs and room view models, with a single-object and a
 * list method for each direction. All four copy the same sixteen properties, such as reservation,
 * guest counts, stay dates, customer and bill fields, unchanged and without formatting. A DTO
 * mapped to a view model and back therefore carries those sixteen values through. None of them
 * returns null: null input gives an empty list or a default-constructed object.
 */
using GalteNo.Shared.Dtos.Room;
using GalteNo.Shared.ViewModels.Room;

namespace GalteNo.Models.Extensions.Room
{
    public static class RoomInfo
    {
        public static List<RoomInfoViewModel> ToRoomInfoViewModelList(this List<RoomInfoDto> roomInfoDtoList)
        {
            // A null or empty list returns a new empty list. A null element inside a non-empty
            // list is not skipped, and reading its properties throws.
            if (roomInfoDtoList == null || roomInfoDtoList.Count == 0)
            {
                return new List<RoomInfoViewModel>();
            }

            List<RoomInfoViewModel> roomInfoModelList = new List<RoomInfoViewModel>();
            foreach (var roomInfo in roomInfoDtoList)
            {
                // The property list here is written out again in each of the other three methods,
                // so a field change must be made in all four to keep the round trip intact.
                roomInfoModelList.Add(new RoomInfoViewModel
                {
                    ResId = roomInfo.ResId,
                    ResNo = roomInfo.ResNo,
                    Pax = roomInfo.Pax,
                    Children = roomInfo.Children,
                    ExtraBed = roomInfo.ExtraBed,
                    BabyCot = roomInfo.BabyCot,
                    Arrival = roomInfo.Arrival,
                    Departure = roomInfo.Departure,
                    PosCashOnly = roomInfo.PosCashOnly,
                    RoomCode = roomInfo.RoomCode,
                    CustomerName = roomInfo.CustomerName,
                    CustomerId = roomInfo.CustomerId,
                    BookerName = roomInfo.BookerName,
                    MealPlanCode = roomInfo.MealPlanCode,
                    BillNo = roomInfo.BillNo,
                    BillName = roomInfo.BillName,
                });
            }
            return roomInfoModelList;
        }
        /// <summary>
        /// Single-object form of the DTO-to-view-model mapping, assigning the same sixteen
        /// properties as the list version.
        /// </summary>
        public static RoomInfoViewModel ToRoomInfoViewModel(this RoomInfoDto roomInfoDto)
        {
            // Null yields a new RoomInfoViewModel with default values, so callers always get an
            // object to bind to.
            if (roomInfoDto == null)
            {
                return new RoomInfoViewModel();
            }

            return new RoomInfoViewModel()
            {
                ResId = roomInfoDto.ResId,
                ResNo = roomInfoDto.ResNo,
                Pax = roomInfoDto.Pax,
                Children = roomInfoDto.Children,
                ExtraBed = roomInfoDto.ExtraBed,
                BabyCot = roomInfoDto.BabyCot,
                Arrival = roomInfoDto.Arrival,
                Departure = roomInfoDto.Departure,
                PosCashOnly = roomInfoDto.PosCashOnly,
                RoomCode = roomInfoDto.RoomCode,
                CustomerName = roomInfoDto.CustomerName,
                CustomerId = roomInfoDto.CustomerId,
                BookerName = roomInfoDto.BookerName,
                MealPlanCode = roomInfoDto.MealPlanCode,
                BillNo = roomInfoDto.BillNo,
                BillName = roomInfoDto.BillName,
            };
        }
        /// <summary>
        /// Reverse direction of ToRoomInfoViewModelList, building DTOs from view models. Output
        /// order follows input order.
        /// </summary>
        public static List<RoomInfoDto> ToRoomInfoViewDtoList(this List<RoomInfoViewModel> roomInfoViewModelList)
        {
            // Empty or null input returns an empty DTO list, matching the forward list method.
            if (roomInfoViewModelList == null || roomInfoViewModelList.Count == 0)
            {
                return new List<RoomInfoDto>();
            }

            List<RoomInfoDto> roomInfoDtoList = new List<RoomInfoDto>();
            foreach (var roomInfo in roomInfoViewModelList)
            {
                roomInfoDtoList.Add(new RoomInfoDto
                {
                    ResId = roomInfo.ResId,
                    ResNo = roomInfo.ResNo,
                    Pax = roomInfo.Pax,
                    Children = roomInfo.Children,
                    ExtraBed = roomInfo.ExtraBed,
                    BabyCot = roomInfo.BabyCot,
                    Arrival = roomInfo.Arrival,
                    Departure = roomInfo.Departure,
                    PosCashOnly = roomInfo.PosCashOnly,
                    RoomCode = roomInfo.RoomCode,
                    CustomerName = roomInfo.CustomerName,
                    CustomerId = roomInfo.CustomerId,
                    BookerName = roomInfo.BookerName,
                    MealPlanCode = roomInfo.MealPlanCode,
                    BillNo = roomInfo.BillNo,
                    BillName = roomInfo.BillName,
                });
            }
            return roomInfoDtoList;
        }
        /// <summary>
        /// Single-object reverse mapping. A null view model gives a default RoomInfoDto, so an
        /// unset field on the view side reaches the DTO as a default value, not null.
        /// </summary>
        public static RoomInfoDto ToRoomInfoDto(this RoomInfoViewModel roomInfoViewModel)
        {
            if (roomInfoViewModel == null)
            {
                return new RoomInfoDto();
            }

            return new RoomInfoDto()
            {
                ResId = roomInfoViewModel.ResId,
                ResNo = roomInfoViewModel.ResNo,
                Pax = roomInfoViewModel.Pax,
                Children = roomInfoViewModel.Children,
                ExtraBed = roomInfoViewModel.ExtraBed,
                BabyCot = roomInfoViewModel.BabyCot,
                Arrival = roomInfoViewModel.Arrival,
                Departure = roomInfoViewModel.Departure,
                PosCashOnly = roomInfoViewModel.PosCashOnly,
                RoomCode = roomInfoViewModel.RoomCode,
                CustomerName = roomInfoViewModel.CustomerName,
                CustomerId = roomInfoViewModel.CustomerId,
                BookerName = roomInfoViewModel.BookerName,
                MealPlanCode = roomInfoViewModel.MealPlanCode,
                BillNo = roomInfoViewModel.BillNo,
                BillName = roomInfoViewModel.BillName,
            };
        }
    }
}
