// Stand-in for the app's API server: the paths of Marcom (the creative library), price lists,
// schemes, training videos and communications. Request and reply names are those of the app's
// viewModel classes (MarcomRequest.cs, Utils.cs, MarketingRequest.cs, PriceListViewModel.cs,
// ProductModel.cs, AdminCommunicationSendParamerter.cs, AdminCommunicationResult.cs, AddLead.cs).
// Products, models and specifications are those the records name; a list that finds nothing
// answers "No record found." as a failure, which the pages show.
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public static class MarcomApi
    {
        static Store S => StubServer.Store;

        /// <summary>Where the other site keeps video thumbnails; the video list gets whole addresses.</summary>
        const string ThumbnailSite = "https://portal.example/VideoExe/thumbnails/";

        public static void Map(WebApplication app)
        {
            app.MapPost("/API/MARCOM/MARCOMEProductandDetailsBind", async (HttpRequest r) => CreativeProducts(await Api.Body<MarcomUserRequest>(r)));
            app.MapPost("/API/MARCOM/ProductWiseCreatiVeBind", async (HttpRequest r) => CreativeTypes(await Api.Body<MarcomProductRequest>(r)));
            app.MapPost("/API/MARCOM/SearchMarcomDetails", async (HttpRequest r) => SearchCreatives(await Api.Body<MarcomSearchRequest>(r)));
            app.MapPost("/API/MARCOM/ViewCreativeandFileDetails", async (HttpRequest r) => ViewCreative(await Api.Body<MarcomCreativeRequest>(r)));
            app.MapGet("/API/MARCOM/SendMailDownloadLink", (HttpRequest r) => MailDownloadLink(r.Query["URL"], r.Query["LoginName"], r.Query["EmailID"]));
            app.MapPost("/API/Pricelist/MarcomeDashboardCount", async (HttpRequest r) => DashboardCount(await Api.Body<MarcomCountRequest>(r)));
            app.MapPost("/API/Pricelist/MarcomeTrainingVideoBind", async (HttpRequest r) => DashboardVideoProducts(await Api.Body<MarcomMarketingRequest>(r)));
            app.MapPost("/API/Pricelist/EmployeeSearchPricelist", async (HttpRequest r) => SearchPriceLists(await Api.Body<PriceListSearchRequest>(r), true));
            app.MapPost("/API/Pricelist/PartnerSearchPricelist", async (HttpRequest r) => SearchPriceLists(await Api.Body<PriceListSearchRequest>(r), false));
            app.MapPost("/API/Pricelist/EmployeePartnerPricelistTextView", async (HttpRequest r) => PriceListText(await Api.Body<PriceListTextRequest>(r)));
            app.MapGet("/API/Pricelist/ProductCategoryBind", () => PriceListProducts());
            app.MapPost("/API/TrainingVideo/TrainingVideoProductBind", async (HttpRequest r) => VideoProducts(await Api.Body<VideoProductRequest>(r)));
            app.MapPost("/API/TrainingVideo/TrainingVideoCategoryBind", async (HttpRequest r) => VideoModels(await Api.Body<VideoModelRequest>(r)));
            app.MapPost("/API/TrainingVideo/TrainingVideoSpecificationBind", async (HttpRequest r) => VideoSpecifications(await Api.Body<VideoSpecificationRequest>(r)));
            app.MapPost("/API/TrainingVideo/TrainingVideo", async (HttpRequest r) => Videos(await Api.Body<VideoSearchRequest>(r)));
            app.MapPost("/API/Communication/AdminCommunicationBind", async (HttpRequest r) => SearchCommunications(await Api.Body<CommunicationSearchRequest>(r)));
        }

        static IResult NoRecord() => Api.Fail("No record found.");

        static bool Has(string text, string part) =>
            string.IsNullOrWhiteSpace(part) || (text ?? "").Contains(part.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>"2,3,5" → "Partners, Sub-users, Employees".</summary>
        static string SharedText(string codes) => string.Join(", ", Store.Codes(codes).OrderBy(c => c).Select(c =>
            c == 2 ? "Partners" : c == 3 ? "Sub-users" : c == 5 ? "Employees" : "Type " + c));

        // ---- Marcom: the creative library ----

        static IResult CreativeProducts(MarcomUserRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.UserById(q.UserID) == null) return Api.Fail("User not found.");
                var products = S.Creatives.GroupBy(c => c.ProductID).OrderBy(g => g.First().ProductName)
                    .Select(g => new { product_id = g.Key, Product_name = g.First().ProductName }).ToList();
                if (products.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", Result = products, Value = new object[0] });
            }
        }

        static IResult CreativeTypes(MarcomProductRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var types = S.Creatives.Where(c => c.ProductID == q.ProductId).GroupBy(c => c.FileTypeID).OrderBy(g => g.Key)
                    .Select(g => new { filetype_id = g.Key, filetype_name = g.First().FileTypeName }).ToList();
                if (types.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = types });
            }
        }

        /// <summary>Creatives whose caption or description holds the text, of the product, type, year and month asked (0 or "" any).</summary>
        static IResult SearchCreatives(MarcomSearchRequest q)
        {
            if (q == null) return Api.BadRequest();
            int.TryParse(q.Year, out var year);
            int.TryParse(q.Month, out var month);
            lock (S.Sync)
            {
                if (S.UserById(q.UserID) == null) return Api.Fail("User not found.");
                var found = S.Creatives.Where(c => (Has(c.Caption, q.capdesc) || Has(c.Description, q.capdesc))
                                                && (q.ProductId == 0 || c.ProductID == q.ProductId)
                                                && (q.CreativeID == 0 || c.FileTypeID == q.CreativeID)
                                                && (year == 0 || c.UploadDate.Year == year)
                                                && (month == 0 || c.UploadDate.Month == month))
                    .OrderByDescending(c => c.UploadDate)
                    .Select(c => new { uploadid = c.UploadID, caption = c.Caption, description = c.Description, date = Api.Day(c.UploadDate), Specification = c.SpecificationName })
                    .ToList();
                if (found.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = found });
            }
        }

        static IResult ViewCreative(MarcomCreativeRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var c = S.Creatives.FirstOrDefault(x => x.UploadID == q.CreativeID);
                if (c == null) return Api.Fail("Creative not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    Result = new
                    {
                        product_id = c.ProductID,
                        category_id = c.CategoryID,
                        uploadid = c.UploadID,
                        model_name = c.ModelName,
                        filetype_name = c.FileTypeName,
                        caption = c.Caption,
                        description = c.Description,
                        dateofupload = Api.Day(c.UploadDate),
                        thumbnail = c.Thumbnail,
                        category_name = c.CategoryName,
                        Product_name = c.ProductName,
                        specification_name = c.SpecificationName,
                        size = c.Size,
                    },
                    Value = (object)null,
                });
            }
        }

        /// <summary>"Get Creative": mails the download address (its Appid a creative) to the signed-in user's address.</summary>
        static IResult MailDownloadLink(string url, string loginName, string email)
        {
            url = url ?? "";
            var at = url.IndexOf("Appid=", StringComparison.OrdinalIgnoreCase);
            if (at < 0 || !int.TryParse(url.Substring(at + 6), out var id)) return Api.Fail("The download address names no creative.");
            lock (S.Sync)
            {
                var c = S.Creatives.FirstOrDefault(x => x.UploadID == id);
                if (c == null) return Api.Fail("Creative not found.");
                var u = S.Users.FirstOrDefault(x => string.Equals(x.EmailID, (email ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
                if (u == null) return Api.Fail("This email ID is not registered with us.");
                S.SentMails.Add(new SentMail
                {
                    To = u.EmailID,
                    Subject = "Creative: " + c.Caption,
                    Body = $"Dear {(string.IsNullOrWhiteSpace(loginName) ? u.UserName : loginName)}, download {c.Caption} ({c.File}, {c.Size}) from {url}",
                    Date = DateTime.Now,
                });
                return Api.Ok("The download link has been sent to " + u.EmailID + ".");
            }
        }

        // ---- Marcom dashboard ----

        static bool SharedWith(string codes, int userType) => Store.Codes(codes).Contains(userType);

        /// <summary>Price lists and schemes, communications and training videos of the days asked, shared with the user (none named: all).</summary>
        static IResult DashboardCount(MarcomCountRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = q.UserID == 0 ? null : S.UserById(q.UserID);
                if (q.UserID != 0 && u == null) return Api.Fail("User not found.");
                var (from, to) = Store.Window(q.FromDate, q.ToDate);
                bool In(DateTime d) => d >= from && d < to;
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    AuthToken = (string)null,
                    MarcomCount = new
                    {
                        Pricelist = S.PriceLists.Count(p => In(p.UploadDate) && (u == null || p.IsFor(u))),
                        Communication = S.Communications.Count(c => In(c.Date) && (u == null || SharedWith(c.SharedWith, u.UserTypeID))),
                        TrainingVideo = S.TrainingVideos.Count(v => In(v.UploadDate)),
                    },
                    CategoryBind = S.Creatives.GroupBy(c => c.CategoryID).Select(g => new { CATEGORY_ID = g.Key, CATEGORY_NAME = g.First().CategoryName }).ToList(),
                });
            }
        }

        /// <summary>One tile per product that has training videos, with its latest video's thumbnail (a file name).</summary>
        static IResult DashboardVideoProducts(MarcomMarketingRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var tiles = S.TrainingVideos.GroupBy(v => v.ProductID).Select(g => g.OrderByDescending(v => v.UploadDate).First())
                    .OrderBy(v => v.ProductName)
                    .Select(v => new { product_id = v.ProductID, Product_name = v.ProductName, thumbnail = v.Thumbnail, catid = q.CategoryID, A = "" })
                    .ToList();
                if (tiles.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = tiles });
            }
        }

        // ---- Price lists and schemes ----

        /// <summary>
        /// The price lists (fileType "ALL") or those of the file type asked ("PS" schemes) that are
        /// for the user, uploaded in the days asked, with the subject typed and the product asked
        /// (projectId; "" or "0" any). Employees ask the employee path, partners and sub-users the other.
        /// </summary>
        static IResult SearchPriceLists(PriceListSearchRequest q, bool employees)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = int.TryParse(q.UserID, out var uid) ? S.UserById(uid) : null;
                if (u == null || (u.UserTypeID == 5) != employees) return Api.Fail(employees ? "Employee not found." : "Partner not found.");
                int.TryParse(q.projectId, out var product);
                var type = (q.fileType ?? "").Trim();
                var (from, to) = Store.Window(q.fromdate, q.todate);
                var found = S.PriceLists.Where(p => p.IsFor(u)
                                                 && (type.Length == 0 || type.Equals("ALL", StringComparison.OrdinalIgnoreCase) || type.Equals(p.FileType, StringComparison.OrdinalIgnoreCase))
                                                 && p.UploadDate >= from && p.UploadDate < to
                                                 && Has(p.EmailSubject, q.subject)
                                                 && (product == 0 || p.ProductID == product))
                    .OrderByDescending(p => p.UploadDate)
                    .Select(p => new
                    {
                        p.PriceList_ID,
                        p.EmailSubject,
                        Commdate = Api.Day(p.UploadDate),
                        Status = p.ExpireDate >= DateTime.Today,
                        FileType = p.FileType == "PS" ? "Scheme" : "Price List",
                        ExpireDate = Api.Day(p.ExpireDate),
                        EmailAttachment = p.EmailAttachment ?? "",
                        CreationDate = p.UploadDate,
                        PRODUCTNAME = p.ProductName,
                        ProductId = p.ProductID.ToString(CultureInfo.InvariantCulture),
                        ShairedWith = SharedText(p.SharedWith),
                    }).ToList();
                if (found.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = found });
            }
        }

        static IResult PriceListText(PriceListTextRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var p = S.PriceLists.FirstOrDefault(x => x.PriceList_ID == q.PriceListID);
                if (p == null) return Api.Fail("Price list not found.");
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = new { PriceListText = p.EmailText ?? "" } });
            }
        }

        /// <summary>The products that price lists and schemes are for.</summary>
        static IResult PriceListProducts()
        {
            lock (S.Sync)
            {
                var products = S.PriceLists.GroupBy(p => p.ProductID).OrderBy(g => g.First().ProductName)
                    .Select(g => new { ProductID = g.Key, ProductName = g.First().ProductName }).ToList();
                if (products.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = products });
            }
        }

        // ---- Training videos ----

        static IResult VideoProducts(VideoProductRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.UserById(q.UserID) == null) return Api.Fail("User not found.");
                var products = S.TrainingVideos.GroupBy(v => v.ProductID).OrderBy(g => g.First().ProductName)
                    .Select(g => new { product_id = g.Key, Product_name = g.First().ProductName, thumbnail = g.First().Thumbnail, catid = q.CategoryID, A = "" }).ToList();
                if (products.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = products });
            }
        }

        static IResult VideoModels(VideoModelRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var models = S.TrainingVideos.Where(v => v.ProductID == q.prodid).GroupBy(v => v.ModelID).OrderBy(g => g.First().ModelName)
                    .Select(g => new { thumbnail = g.First().Thumbnail, productid = q.prodid, model_id = g.Key, model_name = g.First().ModelName }).ToList();
                if (models.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = models });
            }
        }

        static IResult VideoSpecifications(VideoSpecificationRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var specs = S.TrainingVideos.Where(v => v.ModelID == q.Model_ID).GroupBy(v => v.SpecificationID).OrderBy(g => g.First().SpecificationName)
                    .Select(g => new { specification_id = g.Key, specification_name = g.First().SpecificationName, model_id = q.Model_ID, thumbnail = g.First().Thumbnail }).ToList();
                if (specs.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = specs });
            }
        }

        /// <summary>Videos of the product, model, specification and video asked (0 any).</summary>
        static IResult Videos(VideoSearchRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var found = S.TrainingVideos.Where(v => (q.ProductID == 0 || v.ProductID == q.ProductID)
                                                     && (q.ModelID == 0 || v.ModelID == q.ModelID)
                                                     && (q.Specification == 0 || v.SpecificationID == q.Specification)
                                                     && (q.VideoID == 0 || v.VTID == q.VideoID))
                    .OrderByDescending(v => v.UploadDate)
                    .Select(v => new
                    {
                        v.VTID,
                        URL = v.File,
                        v.Caption,
                        Thumbnail = ThumbnailSite + v.Thumbnail,
                        v.Category,
                        Product = v.ProductName,
                        Model = v.ModelName,
                        Specification = v.SpecificationName,
                    }).ToList();
                if (found.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = found });
            }
        }

        // ---- Communications ----

        /// <summary>Communications shared with the user's type, of the days asked, with the subject typed.</summary>
        static IResult SearchCommunications(CommunicationSearchRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var (from, to) = Store.Window(q.FromDate, q.ToDate);
                var found = S.Communications.Where(c => SharedWith(c.SharedWith, u.UserTypeID) && c.Date >= from && c.Date < to && Has(c.EmailSubject, q.Subject))
                    .OrderByDescending(c => c.Date)
                    .Select(c => new
                    {
                        Communication_ID = c.communication_ID,
                        c.EmailSubject,
                        c.EmailText,
                        Commdate = Api.Day(c.Date),
                        c.DownloadType,
                        Count = S.Users.Count(x => x.IsActive && Store.Codes(c.SharedWith).Contains(x.UserTypeID)),
                        Status = c.IsActive ? "Active" : "Inactive",
                        ShairedWith = SharedText(c.SharedWith),
                        EmailAttachment = c.EmailAttachment ?? "",
                        c.PageFile,
                    }).ToList();
                if (found.Count == 0) return NoRecord();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = found });
            }
        }
    }

    // ---- request bodies, as the app's classes serialise them ----

    /// <summary>The app's MarcomSearchProductSend.</summary>
    internal class MarcomUserRequest { public int UserID { get; set; } }

    /// <summary>The app's MarcomCreativeSend.</summary>
    internal class MarcomProductRequest { public int ProductId { get; set; } }

    /// <summary>The app's MarcomSearchSend.</summary>
    internal class MarcomSearchRequest
    {
        public int UserID { get; set; }
        public string capdesc { get; set; }
        public int ProductId { get; set; }
        public int CreativeID { get; set; }
        public string Year { get; set; }
        public string Month { get; set; }
    }

    /// <summary>The app's MarcomSearchViewSend (CreativeID is the upload id).</summary>
    internal class MarcomCreativeRequest { public int CreativeID { get; set; } }

    /// <summary>The app's MarcomSendData.</summary>
    internal class MarcomCountRequest { public DateTime FromDate { get; set; } public DateTime ToDate { get; set; } public int UserID { get; set; } }

    /// <summary>The app's MarketingSendData.</summary>
    internal class MarcomMarketingRequest { public int UserID { get; set; } public string UserType { get; set; } public int CategoryID { get; set; } }

    /// <summary>The app's PriceListViewSendParameter.</summary>
    internal class PriceListSearchRequest
    {
        public DateTime fromdate { get; set; }
        public DateTime todate { get; set; }
        public string UserID { get; set; }
        public string fileType { get; set; }
        public string subject { get; set; }
        public string projectId { get; set; }
    }

    /// <summary>The app's PriceListViewTextSendParameter.</summary>
    internal class PriceListTextRequest { public int PriceListID { get; set; } }

    /// <summary>The app's ProductPostData.</summary>
    internal class VideoProductRequest { public int UserID { get; set; } public int UserType { get; set; } public int CategoryID { get; set; } }

    /// <summary>The app's CategoryPostData (only prodid is read).</summary>
    internal class VideoModelRequest { public int catid { get; set; } public int prodid { get; set; } public string UserID { get; set; } public int UserTypeID { get; set; } }

    /// <summary>The app's SpecificationPostData.</summary>
    internal class VideoSpecificationRequest { public int Model_ID { get; set; } }

    /// <summary>The app's VideoPostData.</summary>
    internal class VideoSearchRequest { public int ProductID { get; set; } public int ModelID { get; set; } public int Specification { get; set; } public int VideoID { get; set; } }

    /// <summary>The app's AdminCommunicationSendParamerter.</summary>
    internal class CommunicationSearchRequest { public DateTime FromDate { get; set; } public DateTime ToDate { get; set; } public int UserID { get; set; } public string Subject { get; set; } }

    public partial class Store
    {
        public List<Creative> Creatives { get; set; } = new();
        public List<PriceList> PriceLists { get; set; } = new();
        public List<TrainingVideo> TrainingVideos { get; set; } = new();
    }
}

namespace QuadaRo.Server.Data
{
    /// <summary>A creative of the Marcom library (a brochure, a poster ...), uploaded as a file with a thumbnail.</summary>
    public class Creative
    {
        public int UploadID { get; set; }
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string ModelName { get; set; }
        public string SpecificationName { get; set; }
        public int FileTypeID { get; set; }
        public string FileTypeName { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string File { get; set; }
        /// <summary>A file name under the app's MarcomImage address.</summary>
        public string Thumbnail { get; set; }
        public string Size { get; set; }
        public DateTime UploadDate { get; set; }
    }

    /// <summary>A price list ("PL") or scheme ("PS"): its subject and HTML text, for user types and, if named, only some users.</summary>
    public class PriceList
    {
        public int PriceList_ID { get; set; }
        public string FileType { get; set; } = "PL";
        public string EmailSubject { get; set; }
        public string EmailText { get; set; }
        public string EmailAttachment { get; set; }
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public DateTime UploadDate { get; set; }
        public DateTime ExpireDate { get; set; }
        /// <summary>User types it is for, e.g. "2,3,5".</summary>
        public string SharedWith { get; set; } = "2,3,5";
        /// <summary>When not empty, only these users (a sub-user through its partner user) see it.</summary>
        public List<int> UserIDs { get; set; } = new();

        public bool IsFor(User u) =>
            Store.Codes(SharedWith).Contains(u.UserTypeID)
            && (UserIDs.Count == 0 || UserIDs.Contains(u.UserID) || UserIDs.Contains(StubServer.Store.Principal(u).UserID));
    }

    /// <summary>A training video: a file under the app's VideoURL and a thumbnail, for a product, model and specification.</summary>
    public class TrainingVideo
    {
        public int VTID { get; set; }
        public string Caption { get; set; }
        public string Category { get; set; }
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public int ModelID { get; set; }
        public string ModelName { get; set; }
        public int SpecificationID { get; set; }
        public string SpecificationName { get; set; }
        public string File { get; set; }
        public string Thumbnail { get; set; }
        public DateTime UploadDate { get; set; }
    }

    public partial class Communication
    {
        /// <summary>An attached file's name, if any.</summary>
        public string EmailAttachment { get; set; } = "";
        public bool IsActive { get; set; } = true;
    }
}
