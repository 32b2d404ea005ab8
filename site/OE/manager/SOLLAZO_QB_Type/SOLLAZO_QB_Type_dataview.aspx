<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_QB_Type_SOLLAZO_QB_Type_dataview" %>
