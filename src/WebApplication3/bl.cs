using System;
using System.Linq;

using System.Data;
using System.Data.SqlClient;
using System.Configuration;


namespace WebApplication3
{  
    //Class to represent each product in the basket
    public class product_details
    {
        //product Name
        public string productName;

        //ProductId as in the master table
        public int productId;

        //vendorId product is available from
        public int vendorId;

        //Maximum Retail price of the product
        public int mrp;

        //price at which product is being sold from the vendor
        public int sellingPrice;

        //The value to determine if product is in stock at that vendor. If product not in stock then = Product Not Available
        public string sellingPrice1;

        public string discount;

        //Quantity of product in basket
        public int quantity;

        //flag to indicate if product is available from that vendor
        public bool available;

        //If atleast one product is available from that vendor.
        public bool atleast1Available;

        //To copy another object of same type to this obj
        public product_details copyObj(product_details tempObj)
        {
            productName = tempObj.productName;
            productId = tempObj.productId;
            vendorId = tempObj.vendorId;
            mrp = tempObj.mrp;
            sellingPrice = tempObj.sellingPrice;
            sellingPrice1 = tempObj.sellingPrice1;
            discount = tempObj.discount;
            quantity = tempObj.quantity;
            available = tempObj.available;
            atleast1Available = tempObj.atleast1Available;
            return this;
        }
        //To Assign data retrieved from the SQL database
        public product_details assign(int[] values,string name)
        {
            productName = name;
            productId = values[0];
            vendorId = values[1];
            discount = values[2].ToString();
            sellingPrice = values[3];
            sellingPrice1 = values[3].ToString();
            mrp = Int32.Parse(discount) + sellingPrice;
            quantity = values[4];
            return this;
        }

        //Default Constructor
        public product_details()
        {
            productName = "Product";
            productId = -1;
            vendorId = -1;
            mrp = -1;
            sellingPrice = -1;
            sellingPrice1 = "NA";
            discount = "NA";
            quantity = 0;
            available = false;
            atleast1Available = false;
        }

        //Constructor to initialize the object
        public product_details(int[] values, int[] quantities, string[] names)
        {
            productName="Product";
            productId = -1;
            vendorId = -1;
            mrp = -1;
            sellingPrice = -1;
            sellingPrice1 = "NA";
            discount = "NA";
            quantity = 0;
            available = false;
            atleast1Available = false;
        }

        //To Print the object
        public string retString()
        {
            string retval;
            if (available)
            {
                retval = vendorId + "," + productName + "," + productId + "," + mrp + "," + sellingPrice.ToString() + "," + discount + "," + quantity + ",Available";
            }
            else
            {
                retval = vendorId + "," + productName + "," + productId + "," + mrp + "," + sellingPrice1 + "," + discount + "," + quantity + ",Out of Stock!";
            }
            return retval;
        }

        public int assignToDataTable(DataTable dtex2, int vendorTotal, int numProducts)
        {
            if (!atleast1Available)
            {
                return -1;
            }
            DataRow dr = dtex2.NewRow();
            dr["ProductId"] = productId;
            dr["ProductName"] = productName;
            dr["VendorId"] = vendorId;
            dr["MRP"] = mrp;
            if (available)
            {
                int sp = sellingPrice * quantity;
                dr["Selling Price"] = sp.ToString();
            }
            else
                dr["Selling Price"] = sellingPrice1;
            dr["Discount"] = discount;
            dr["Vendor Total"] = vendorTotal;
            dr["Quantity"] = quantity;
            dr["Product Available"] = available;
            dr["Atleast One Available"] = atleast1Available;
            dr["Total Products"] = numProducts;
            dtex2.Rows.Add(dr);
            return 1;
        }
    }

    class Program
    {
        //To determine the vendorTotals for each vendor which are not in the singleVendorResult
        [ThreadStatic]
        public static int[] vendorTotal;
        //Total price for each vendor
        [ThreadStatic]
        public static int[] vendorTotal1;
        [ThreadStatic]
        public static int[] numProducts;

        //Total number of rows
        [ThreadStatic]
        public static int x;
        
        //Total number of columns
        [ThreadStatic]
        public static int y;
        
        [ThreadStatic]
        public static int[] xVals;
        [ThreadStatic]
        public static int[] yVals;
        [ThreadStatic]
        public static int[] mrp1;
        [ThreadStatic]
        public static int[] numProducts1;
        [ThreadStatic]
        public static string productName;
        [ThreadStatic]
        public static string[] productName1;
        //To call within Class but outside the main function
        //To change the Product+Vendor matrix into a 2D object Array for ease of computation
        public static product_details[][] assign2objArr(product_details[][] objArr,product_details tempObj)
        {
            int iter1 = 0;
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    objArr[i][j].mrp = mrp1[j];
                    objArr[i][j].productName = productName1[j];
                }
                if (tempObj.vendorId == xVals[i])
                {
                    for (int j = 0; j < y; j++)
                    {
                        if (tempObj.productId == yVals[j])
                        {
                            objArr[i][j].copyObj(tempObj);
                            iter1 = 1;
                            break;
                        }
                        if (iter1 == 1)
                            break;
                    }
                }
                if (iter1 == 1)
                    break;
            }
            return objArr;
        }

        //To find the Vendors not in the singleVendorResult
        public static product_details[][] compare(product_details[][] objArr,product_details[][] objArr1)
        {
            vendorTotal = new int[x];
            vendorTotal1 = new int[x];
            numProducts = new int[x];
            numProducts1 = new int[x];
            //To find the vendors with highest order total
            int leastTotal = 0;
            for (int i = 0; i < x; i++)
            {
                vendorTotal[i] = 0;
                vendorTotal1[i] = 0;
                numProducts[i] = 0;
                numProducts1[i] = 0;
            }
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    if (objArr[i][j].sellingPrice < 0)
                    {
                        numProducts[i] = numProducts[i] + 0;//Product not avaialble
                        numProducts1[i] = numProducts1[i] + 0;
                    }
                    else
                    {
                        numProducts[i] = numProducts[i] + objArr[i][j].quantity;
                        numProducts1[i] = numProducts1[i] + objArr[i][j].quantity;
                    }
                }
            }
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    if (objArr[i][j].sellingPrice < 0)
                    {
                        vendorTotal[i] = vendorTotal[i] + 0;
                        vendorTotal1[i] = vendorTotal1[i] + 0;
                    }
                    else
                    {
                        vendorTotal[i] = vendorTotal[i] + objArr[i][j].quantity * objArr[i][j].sellingPrice;
                        vendorTotal1[i] = vendorTotal1[i] + objArr[i][j].quantity * objArr[i][j].sellingPrice;
                        objArr[i][j].available = true;
                    }
                }
            }

            int[] leastOrder = new int[x];

            int lpID = 0,lN=0;

            for (int i = 0; i < x; i++)
            {
                lN = numProducts[i];
                lpID = i;
                leastTotal = vendorTotal[i];
                for (int j = 0; j < x; j++)
                {
                    if (lN > numProducts[j])
                    {
                        //Don't change lpID - Output the previous variable while assinging to leastOrder array
                        leastOrder[i] = lpID;

                    }
                    else if (numProducts[j] > lN)
                    {
                        //Change lpID - Output the new variable in leastOrder array
                        lN = numProducts[j];
                        leastTotal = vendorTotal[j];
                        lpID = j;
                        leastOrder[i] = lpID;
                    }
                    else // For the same number of products, we will check for the lower vendor Total
                    {
                        if (leastTotal > vendorTotal[j])
                        {
                            leastTotal = vendorTotal[j];
                            lpID = j;
                            leastOrder[i] = lpID;
                        }
                        else
                        {
                            if (numProducts[i] == lN && vendorTotal[i] < leastTotal)
                            {
                                leastTotal = vendorTotal[i];
                                lpID = i;
                                leastOrder[i] = lpID;
                            }
                        }
                    }
                }
                //To avoid getting the same least Value again in the loop- we put in a bogus value as the one which we have already taken in the array and want to avoid repeating again.
                if (lN == numProducts[lpID])
                    numProducts[lpID] = -111;
                if (leastTotal == vendorTotal[lpID])
                    vendorTotal[lpID] = 99999999;
            }
            for (int i = 0; i < x; i++)
            {
                numProducts[i] = numProducts1[leastOrder[i]];
            }
            for (int i = 0; i < x; i++)
            {
                vendorTotal[i] = vendorTotal1[leastOrder[i]];
            }
            objArr = sortObjArr(objArr, objArr1, leastOrder);
            return objArr1;
        }

        public static product_details[][] sortObjArr(product_details[][] objArr, product_details[][] objArr1, int[] leastOrder)
        {
            for (int i = 0; i < y; i++)
            {
                for (int j = 0; j < x; j++)
                {
                    objArr1[j][i].copyObj(objArr[leastOrder[j]][i]);
                }
            }
            return objArr1;
        }

        //To Assign the array of product Ids to correct format to be used in a for loop
        public static string retStringArray(int[] productIds)
        {
            int i = 0;
            string s = "";
            for (i = 0; i < productIds.Length - 1; i++)
            {
                s = s + productIds[i] + "','";
            }
            s = s + productIds[i];
            return s;
        }

        public static DataTable initDataTable(DataTable dtex2)
        {
            DataColumn dtcol ;
            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.ColumnName = "ProductId";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.ColumnName = "ProductName";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.ColumnName = "VendorId";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.ColumnName = "MRP";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.ColumnName = "Selling Price";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.ColumnName = "Discount";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.Boolean");
            dtcol.ColumnName = "Product Available";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.Boolean");
            dtcol.ColumnName = "Atleast One Available";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.ColumnName = "Quantity";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.ColumnName = "Vendor Total";
            dtex2.Columns.Add(dtcol);

            dtcol = new DataColumn();
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.ColumnName = "Total Products";
            dtex2.Columns.Add(dtcol);

            return dtex2;
        }
        
        public static void checkAvailability(product_details[][] objArr)
        {
            bool avail = false;
            for (int i = 0; i < x; i++)
            {
                avail=false;
                for (int j = 0; j < y; j++)
                {
                    if (objArr[i][j].sellingPrice > 0)
                    {
                        avail = true;
                    }
                }
                if (avail)
                {
                    for (int j = 0; j < y; j++)
                    {
                        objArr[i][j].atleast1Available=true;
                    }
                }
            }
        }

        //To assign the objArr1 to the DataTable
        public static DataTable assignToTable1(product_details[][] objArr1, DataTable dtex2, int i)
        {
            DataRow dr = dtex2.NewRow();
            for (int j = 0; j < y; j++)
            {
                if (!objArr1[i][j].atleast1Available)
                {
                    dr[productName[j]] = objArr1[i][j].vendorId + ",Out of stock!";
                }
                else
                {
                    dr[productName[j]] = objArr1[i][j].retString();
                }
            }
            dtex2.Rows.Add(dr);
            return dtex2;
        }

        //The Main() Function 
        public DataSet main2(int pincode, int[] productIds,int[] Quantity,string[] arrN)
        {
            //Open Connection for Master SQL ADO
            SqlConnection objConnectionMaster;
            string ConnectionStringMaster = ConfigurationManager.ConnectionStrings["myconnectionstring"].ConnectionString.ToString();
            objConnectionMaster = new SqlConnection(ConnectionStringMaster);

            string strquery = "SELECT [VendorId],[Ven_Pincode],[Last_Updated_Date]  FROM [dbo].[tbl_Vendor_Address] WHERE [Ven_Pincode] in(110111,'" + pincode + "') ";

            //get the vendo list based on pincode
            DataTable dtbVendorMaster = new DataTable();
            SqlDataAdapter sqlda = new SqlDataAdapter(strquery, ConnectionStringMaster);
            sqlda.Fill(dtbVendorMaster);
            //Count the number of columns and the number of rows in the vendor list

            x = dtbVendorMaster.Rows.Count;
            y = productIds.Length;
            productName1 = new string[y];
            for (int i = 0; i < y; i++)
            {
                productName1[i] = "productName";
                productName1[i] = arrN[i];
            }

            //Allot correct array storage
            xVals = new int[x];
            yVals = new int[y];
            mrp1 = new int[y];

            //Populate the array variables
            for (int i = 0; i < x; i++)
            {
                xVals[i] = Int32.Parse(dtbVendorMaster.Rows[i][0].ToString());
            }
            for (int i = 0; i < y; i++)
            {
                yVals[i] = productIds[i];
                mrp1[i] = 0;
            }

            //Open Connection for Vendor+Product SQL ADO            
            SqlConnection objConnection;
            string ConnectionString = ConfigurationManager.ConnectionStrings["myconnectionstring"].ConnectionString.ToString();
            objConnection = new SqlConnection(ConnectionString);

            //To obtain the vendor-product table from the SQL Database - Execute SQL query through ADO and get result in database table called dtb.
            string strquery1 = "SELECT [ProductId],[VendorId],[Product_Discount],[selling_Price] FROM [dbo].[Vendor_Product_Master] WHERE [ProductId] IN ('" + retStringArray(yVals) + "') AND [VendorId] IN ('" + retStringArray(xVals) + "')";
            DataTable dtbProductMaster = new DataTable();
            SqlDataAdapter sqlda1 = new SqlDataAdapter(strquery1, ConnectionString);
            sqlda1.Fill(dtbProductMaster);

            int[] arr = new int[5];//To Store the values from the SQL table to an int array
            product_details[][] objArr = new product_details[x][];//The 2D object Array template
            product_details[][] objArr1 = new product_details[x][];
            for (int i = 0; i < objArr.Length; i++)
            {
                objArr[i] = new product_details[y];
                objArr1[i] = new product_details[y];
            }
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    objArr[i][j] = new product_details();
                    objArr1[i][j] = new product_details();
                }
            }

            //To Initialize the object array
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    objArr[i][j].vendorId = xVals[i];
                    objArr[i][j].productId = yVals[j];

                    objArr1[i][j].vendorId = xVals[i];
                    objArr1[i][j].productId = yVals[j];
                }
            }

            //To Copy data from table to the Object Array objArr
            product_details tempObj1 = new product_details();
            decimal temp;
            for (int i = 0; i < dtbProductMaster.Rows.Count; i++)
            {
                for (int j = 0; j < (4); j++)
                {
                    temp = Decimal.Parse(dtbProductMaster.Rows[i][j].ToString());
                    arr[j] = Decimal.ToInt32(temp);//We need a Int-wise array to transmit data
                }

                for (int j = 0; j < y; j++)
                {
                    if (yVals[j] == arr[0])
                    {
                        arr[4] = Quantity[j];
                        productName = arrN[j];
                        mrp1[j] = arr[2] + arr[3];
                    }
                }
                tempObj1 = tempObj1.assign(arr,productName);
                objArr = assign2objArr(objArr, tempObj1);
            }
            //objArr is now the vendor-product matrix

            //objArr is now the vendor-availability matrix
            checkAvailability(objArr);

            //To pick the least of all vendors to get the most complete set of products from the  vendor with least amount of orders as well as the vendors order total
            objArr1 = compare(objArr, objArr1);

            DataTable[] dtex2 = new DataTable[x];
            for (int counter = 0; counter < x; counter++)
            {
                dtex2[counter] = new DataTable("dtex2" + counter);
                dtex2[counter] = initDataTable(dtex2[counter]);
            }
            DataSet returnSet = new DataSet();
            for (int i = 0; i < 2 && i < x; i++)
            {
                int escape = 1;
                for (int j = 0; j < y; j++)
                {
                    escape = objArr1[i][j].assignToDataTable(dtex2[i], vendorTotal[i], numProducts[i]);
                }
                //Get the vendorTotal value for all vendor ids and enter them.
                if (escape == 1)
                {
                    returnSet.Tables.Add(dtex2[i]);
                }
                    
            }
            return returnSet;
            
        }
    }
}
